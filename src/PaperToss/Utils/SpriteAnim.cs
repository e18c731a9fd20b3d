/*
 * Plays frame-by-frame sprite animations. Each AnimSpriteSet gives sprites, a frame duration and a
 * scale, and a coroutine started by name shows one frame per wait, wrapping at the end. The
 * renderer lives on animatedGameObject, which defaults to this object. PlayAnimation restarts at
 * frame 0, StopAnimation halts and keeps the current or first frame, and SetFrameFromAnim shows a
 * single frame directly.
 */
using UnityEngine;
using System.Collections;
using PaperToss.Configs;
using UnityEngine.Serialization;

namespace PaperToss.Utils
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteAnim : MonoBehaviour
    {
        [FormerlySerializedAs("AnimatedGameObject")]
        public GameObject animatedGameObject;

        [FormerlySerializedAs("AnimationSets")]
        public AnimSpriteSet[] animationSets;

        private int curSpriteID;
        [SerializeField]
        public bool playOnAwake;
        private float secsPerFrame;
        private SpriteRenderer spriteRenderer;
        private WaitForSeconds waitForSeconds;

        private void Awake()
        {
            curSpriteID = 0;

            if (!animatedGameObject) animatedGameObject = gameObject;

            if (gameObject.GetComponent<SpriteRenderer>() == null) gameObject.AddComponent<SpriteRenderer>();

            spriteRenderer = animatedGameObject.GetComponent<SpriteRenderer>();

            if (playOnAwake) PlayAnimation(0);
        }

        public int GetCurrentFrame()
        {
            return curSpriteID;
        }

        public void SetFrameFromAnim(int id, int frame)
        {
            curSpriteID = frame;

            if (gameObject.GetComponent<SpriteRenderer>() == null) gameObject.AddComponent<SpriteRenderer>();

            spriteRenderer = animatedGameObject.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = animationSets[id].animSprites[curSpriteID];
        }

        public void PlayAnimation(int id = 0)
        {
            // Coroutines started by a string name can be stopped by that name, which halts any
            // running loop before the restart.
            StopCoroutine("AnimateSprite");
            curSpriteID = 0;
            waitForSeconds = new WaitForSeconds(animationSets[id].frameDuration);
            StartCoroutine("AnimateSprite", id);
        }

        public void StopAnimation(int id = 0, bool resetAnimationState = false)
        {
            StopCoroutine("AnimateSprite");
            spriteRenderer.sprite = animationSets[id].animSprites[resetAnimationState ? 0 : curSpriteID];
        }

        private IEnumerator AnimateSprite(int id)
        {
            // Waits first, so the first frame appears one frameDuration after play begins.
            yield return waitForSeconds;

            // A scale of -0.1 or below leaves the transform alone; any other value, zero included,
            // is applied uniformly.
            if(animationSets[id].scale > -0.1f)
                animatedGameObject.transform.localScale = Vector3.one * animationSets[id].scale;

            spriteRenderer.sprite = animationSets[id].animSprites[curSpriteID];
            curSpriteID++;

            // With 4 sprites, index 3 is shown, the counter reaches 4, and it wraps to 0.
            if (curSpriteID >= animationSets[id].animSprites.Length) curSpriteID = 0;

            StartCoroutine("AnimateSprite", id);
        }
    }
}

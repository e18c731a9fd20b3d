/*
 * Builds and tears down a stage scene from a StageConfig in response to game events. A map-load
 * request clears laying balls, rebuilds the floor, killer and placeholder colliders and the
 * background under two named container objects, then sets up the basket. Ball-spawn requests reuse
 * or create the thrown ball, and laying-ball requests instantiate balls under the active-objects
 * container and track them in a list. The last loaded config sits in a field that the generator,
 * basket and validation methods read, so LoadMapFromConfig must run before any of them. A static
 * queue holds a bounded number of laying-ball configs.
 */
using System.Collections.Generic;
using System.Linq;
using PaperToss.Configs;
using PaperToss.Consts;
using PaperToss.Objects;
using UnityEngine;
using Object = UnityEngine.Object;
using PaperToss.Gameplay;

namespace PaperToss.Gameplay
{
	[DisallowMultipleComponent]
	public class MapController : MonoBehaviour
	{
		/// <summary>
		/// Set only by LoadMapFromConfig; the Generate methods, PrepareBackground, PrepareBasket
		/// and ValidateLayingBallConfig all read it and would fail on null before a map is loaded.
		/// </summary>
		private StageConfig stageConfig;
		/// <summary>
		/// Static, so one queue is shared by every MapController instance; AddLayingBallConfig
		/// drops the oldest entry once it holds STORED_LAYING_BALLS_POS configs.
		/// </summary>
		private static readonly Queue<LayingBallProperties> layingBallsCfg = new Queue<LayingBallProperties>(Game.STORED_LAYING_BALLS_POS);
		/// <summary>
		/// Holds the laying balls spawned by OnRequestNewLayingBall until CleanLayingBalls destroys
		/// them and empties the list.
		/// </summary>
		private readonly List<GameObject> layingBalls = new List<GameObject>(5);

		/// <summary>
		/// Both containers are looked up by name on every access and never cached, so reading them
		/// throws if the object is missing; AddEmptyObjects creates both.
		/// </summary>
		private Transform ActiveObjects => GameObject.Find(Prefabs.ACTIVE_OBJECTS).transform;
		private Transform BackgroundObjects => GameObject.Find(Prefabs.BG_OBJECTS).transform;

		private void OnEnable()
		{
			// Each subscription has a matching removal in OnDisable, so a disabled controller
			// reacts to none of these events.
			GameEvents.RequestStageMapLoad.AddListener(OnRequestStageMapLoad);
			GameEvents.SpawnNewBallToThrow.AddListener(OnSpawnNewBallToThrow);
			GameEvents.LayingBallRequest.AddListener(OnRequestNewLayingBall);
		}

		private void OnDisable()
		{
			GameEvents.RequestStageMapLoad.RemoveListener(OnRequestStageMapLoad);
			GameEvents.SpawnNewBallToThrow.RemoveListener(OnSpawnNewBallToThrow);
			GameEvents.LayingBallRequest.RemoveListener(OnRequestNewLayingBall);
		}

		private void OnRequestStageMapLoad(StageConfig cfg)
		{
			// Laying balls from the previous stage are destroyed without saving their configs;
			// UnloadMapObjects repeats this on the then empty list.
			CleanLayingBalls(false);

			LoadMapFromConfig(cfg);

			// Runs after the map load because PrepareBasket reads the newly stored stageConfig;
			// true asks the basket to fade in.
			PrepareBasket(true);
		}

		private void OnSpawnNewBallToThrow(StageConfig cfg)
		{
			// An existing tagged ball is reused; only when none is found, or it lacks a Ball
			// component, is a new one loaded from Resources and parented to this controller.
			var ballObject = GameObject.FindWithTag(Tags.BALL);
			var ball = ballObject == null ? null : ballObject.GetComponent<Ball>();

			if (ball == null)
			{
				var newBall = Instantiate(Resources.Load<GameObject>(PrefabPath.BALL));
				newBall.transform.SetParent(gameObject.transform);
				ball = newBall.GetComponent<Ball>();
			}

			// The stage config is applied before the ball is made ready to shoot.
			ball.UpdateConfig(cfg);
			ball.SetReadyForShoot();
		}

		public void LoadMapFromConfig(StageConfig newLvlConfig)
		{
			// Stored first because every following step reads stageConfig rather than the
			// parameter.
			stageConfig = newLvlConfig;

			UnloadMapObjects();

			// Must precede the generators, since they parent new objects under BackgroundObjects,
			// which throws if that container does not exist yet.
			AddEmptyObjects();

			GenerateFloor();
			GenerateKillers();
			GeneratePlaceholdersCollisions();

			PrepareBackground();
		}

		/// <summary>
		/// Creates only the scene objects that are missing, so repeated calls add nothing new; each
		/// created object is parented to this controller.
		/// </summary>
		public void AddEmptyObjects()
		{
			var background = GameObject.FindGameObjectWithTag(Tags.BACKGROUND);
			var enviroMask = GameObject.FindGameObjectWithTag(Tags.ENVIRO_MASK);
			var bgObjects = GameObject.Find(Prefabs.BG_OBJECTS);
			var activeObjects = GameObject.Find(Prefabs.ACTIVE_OBJECTS);

			if (background == null)
			{
				background = new GameObject("Background") {tag = Tags.BACKGROUND};
				background.transform.parent = transform;
				var rend = background.AddComponent<SpriteRenderer>();
				// New background renderers draw on the background sorting layer; PrepareBackground
				// later assigns their sprite.
				rend.sortingLayerName = SortingLayers.BACKGROUND;
			}

			if (enviroMask == null)
			{
				enviroMask = new GameObject("EnviroMask") {tag = Tags.ENVIRO_MASK};
				enviroMask.transform.parent = transform;

				// The renderer and mask are filled in by PrepareBackground, which hides the object
				// when the stage has no mask.
				enviroMask.AddComponent<SpriteRenderer>();
				enviroMask.AddComponent<SpriteMask>();
			}

			if (bgObjects == null)
			{
				bgObjects = new GameObject(Prefabs.BG_OBJECTS);
				bgObjects.transform.parent = transform;
				bgObjects.transform.localPosition = Vector3.zero;
			}

			if (activeObjects == null)
			{
				activeObjects = new GameObject(Prefabs.ACTIVE_OBJECTS);
				activeObjects.transform.parent = transform;
				activeObjects.transform.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// With immediate true every background child, the floor included, is removed at once;
		/// otherwise destruction is deferred and children holding a Floor are kept so GenerateFloor
		/// can reuse them.
		/// </summary>
		public void UnloadMapObjects(bool immediate = false)
		{
			CleanLayingBalls(false);

			// Nothing to clear when the background container does not exist yet.
			if (GameObject.Find(Prefabs.BG_OBJECTS) == null)
				return;

			// Walks from the last child down so that immediate destruction, which removes children
			// as it goes, never shifts an index still to be visited.
			for (var i = BackgroundObjects.childCount - 1; i >= 0; i--)
			{
				if (immediate)
					DestroyImmediate(BackgroundObjects.GetChild(i).gameObject);
				else if (BackgroundObjects.GetChild(i).GetComponent<Floor>() == null)
					Destroy(BackgroundObjects.GetChild(i).gameObject);
			}
		}

		private void GenerateFloor()
		{
			// Reuses any object named Floor anywhere in the scene and moves it under the
			// background container at the local origin.
			var floor = GameObject.Find("Floor") == null
				? new GameObject("Floor")
				: GameObject.Find("Floor");
			floor.transform.SetParent(BackgroundObjects);
			floor.transform.localPosition = Vector3.zero;

			var floorSprite = floor.GetComponent<Floor>();

			if (floorSprite == null)
			{
				floorSprite = floor.AddComponent<Floor>();
			}

			// The floor collider is rebuilt at the stage's floor height on every load.
			floorSprite.UpdateCollisions(stageConfig.floorY);
		}

		private void GenerateKillers()
		{
			// Each configured segment becomes its own tagged object whose collider has exactly two
			// vertices, its start and end points.
			foreach (var kc in stageConfig.killersCollisions)
			{
				var colVertex = new[] {kc.startPos, kc.endPos};

				var killer = new GameObject("Killer") {tag = Tags.KILLER};
				killer.transform.SetParent(BackgroundObjects);
				killer.transform.localPosition = Vector3.zero;

				var collision = killer.AddComponent<PaperToss.Objects.KillerCollision>();
				collision.SetCollisions(colVertex);
			}
		}

		private void GeneratePlaceholdersCollisions()
		{
			// A stage may have no placeholders at all, in which case the list is null.
			if (stageConfig.placeholderCollisions == null)
				return;

			foreach (var pc in stageConfig.placeholderCollisions)
			{
				var placeholder = new GameObject("Placeholder") {tag = Tags.PLACEHOLDER};
				placeholder.transform.SetParent(BackgroundObjects);
				placeholder.transform.localPosition = Vector3.zero;

				var collision = placeholder.AddComponent<PlaceholderCollision>();
				// A non-empty path takes precedence: the collider is copied from that object and
				// the point list is ignored.
				if (!string.IsNullOrEmpty(pc.path))
					collision.CopyCollisonsFromGameObject(pc.path);
				else
					collision.SetCollisions(pc.points);
			}
		}

		private void PrepareBackground()
		{
			// Every tagged background object gets the same sprite, scale and position from the
			// config.
			var bgs = GameObject.FindGameObjectsWithTag(Tags.BACKGROUND);
			var bgSprite = Resources.Load<Sprite>(stageConfig.backgroundPath);

			foreach (var bg in bgs)
			{
				bg.GetComponent<SpriteRenderer>().sprite = bgSprite;
				bg.transform.localScale = Vector3.one * stageConfig.backgroundScale;
				bg.transform.localPosition = stageConfig.backgroundPos;
			}

			var enviroMask = GameObject.FindGameObjectWithTag(Tags.ENVIRO_MASK);
			// With a mask the overlay renderer is drawn on the ball layer, visible only inside the
			// mask sprite, and scaled and placed like the background.
			if (stageConfig.hasMask)
			{
				var maskSprite = Resources.Load<Sprite>(stageConfig.maskPath);
				var renderer = enviroMask.GetComponent<SpriteRenderer>();
				renderer.sprite = bgSprite;
				renderer.sortingLayerName = SortingLayers.BALL;
				renderer.sortingOrder = SortingOrders.BACKGROUND_MASK;
				renderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
				enviroMask.GetComponent<SpriteMask>().sprite = maskSprite;
				enviroMask.transform.localScale = Vector3.one * stageConfig.backgroundScale;
				enviroMask.transform.localPosition = stageConfig.backgroundPos;
			}
			else
			{
				// Without a mask the overlay is hidden by scaling it to zero rather than disabling
				// it.
				enviroMask.transform.localScale = Vector3.zero;
			}

			if (stageConfig.backgroundObjectsPaths == null)
				return;

			foreach (var path in stageConfig.backgroundObjectsPaths)
			{
				// Extra background prefabs get a DestroyOnRequestStageMapLoad component attached
				// after they are instantiated under the background container.
				var obj = Instantiate(Resources.Load<GameObject>(path), BackgroundObjects);
				obj.AddComponent<DestroyOnRequestStageMapLoad>();
			}
		}

		private void CleanLayingBalls(bool saveConfig = true)
		{
			// The stored configs are cleared before the loop, so with saveConfig the queue
			// afterwards holds only configs taken from the balls destroyed here.
			layingBallsCfg.Clear();

			foreach (var lBall in layingBalls)
			{
				// Skips balls already destroyed elsewhere.
				if (lBall.gameObject == null)
					continue;
				
				if(saveConfig)
					AddLayingBallConfig(lBall.GetComponent<LayingBall>().GetCurrentProperties(), false);

				Destroy(lBall);
			}

			layingBalls.Clear();
		}

		private void OnRequestNewLayingBall(LayingBallProperties cfg)
		{
			// The new ball is parented under the active-objects container and prepared with the
			// requested properties.
			var newBall = Instantiate(Resources.Load<GameObject>(PrefabPath.LAYING_BALL), ActiveObjects.transform);
			layingBalls.Add(newBall);
			layingBalls.Last().GetComponent<LayingBall>().Prepare(cfg);
		}

		private void AddLayingBallConfig(LayingBallProperties newConfig, bool replace = false)
		{
			// Example: with a limit of 3 and three stored configs, the oldest is dropped; if the
			// new config then fails validation the queue holds only two.
			if (replace || layingBallsCfg.Count >= Game.STORED_LAYING_BALLS_POS)
				layingBallsCfg.Dequeue();

			if (ValidateLayingBallConfig(newConfig))
				layingBallsCfg.Enqueue(newConfig);
		}

		private bool ValidateLayingBallConfig(LayingBallProperties cfg)
		{
			// Strictly above the floor: a ball exactly at floorY is rejected.
			return cfg.position.y > stageConfig.floorY;
		}

		private GameObject SpawnBaseBasket()
		{
			// A configured basket prefab is always instantiated fresh under the active objects;
			// PrepareBasket removes the old one before this.
			if (!string.IsNullOrEmpty(stageConfig.basketPrefabPath))
				return (GameObject) Instantiate(Resources.Load(stageConfig.basketPrefabPath), ActiveObjects);

			// Without a prefab path an existing tagged basket is reused, or a bare one with a
			// Basket component is created.
			var basketBack = GameObject.FindGameObjectWithTag(Tags.BASKET);
			if (basketBack == null)
			{
				basketBack = new GameObject(Prefabs.BASKET_BACK);
				basketBack.AddComponent<Basket>();
				basketBack.transform.SetParent(ActiveObjects);
			}

			return basketBack;
		}

		public void PrepareBasket(bool fadeIn = false)
		{
			// A non-empty prefab path means the current basket is destroyed and replaced;
			// otherwise the existing basket is reconfigured in place.
			var swapPrefab = !string.IsNullOrEmpty(stageConfig.basketPrefabPath);

			if (swapPrefab)
				RemoveBasket();

			var basketBack = SpawnBaseBasket();
			var basket = basketBack.GetComponent<Basket>();

			// Boundaries, base position and the randomize flag are set before ConfigurePrefab and
			// ResetPosAndState, which run last.
			basket.SetRandomBoundaries(stageConfig.basketRandomStartPos, stageConfig.basketRandomEndPos);
			basket.BasePos = stageConfig.basketBasePos;
			basket.RandomizePos = stageConfig.randomizeBasketPos;
			basket.ConfigurePrefab();
			basket.ResetPosAndState(fadeIn, true);
		}

		public void RemoveBasket()
		{
			var basketBack = GameObject.FindGameObjectWithTag(Tags.BASKET);
			if (basketBack != null)
			{
				var basketBackTarget = GameObject.FindGameObjectWithTag(Tags.TARGET);
				var basketShadow = GameObject.FindGameObjectWithTag(Tags.BASKET_SHADOW);

				// Unity objects convert to false when null or destroyed, so these checks skip
				// missing target and shadow objects.
				if (basketBackTarget)
					Destroy(basketBackTarget);
				if (basketShadow)
					Destroy(basketShadow);

				var childCount = basketBack.transform.childCount;
				// Children are destroyed from the last down to index 1; child 0 goes with the
				// basket object itself when it is destroyed next.
				for (var i = childCount - 1; i > 0; i--)
				{
					Destroy(basketBack.transform.GetChild(i).gameObject);
				}

				Destroy(basketBack);
			}
		}
	}
}

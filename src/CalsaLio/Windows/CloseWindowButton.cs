using CalsaLio.Utils.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Windows
{
    /// <summary>
    /// Raises OnClick when its button is clicked; its mediator hides the window it sits in.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class CloseWindowButton : View
    {
        public event UnityAction OnClick;

        protected override void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => OnClick.Dispatch());

            base.Awake();
        }
    }
}

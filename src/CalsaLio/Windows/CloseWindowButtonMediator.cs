using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

namespace CalsaLio.Windows
{
    /// <summary>
    /// Hides the window its button sits in through the model; a window the model does not hold is
    /// left to close itself.
    /// </summary>
    public class CloseWindowButtonMediator : Mediator
    {
        [Inject]
        public CloseWindowButton View { get; set; }
        [Inject]
        public IWindowModel WindowModel { get; set; }

        public override void OnRegister()
        {
            View.OnClick += OnClick;
        }

        public override void OnRemove()
        {
            View.OnClick -= OnClick;
        }

        private void OnClick()
        {
            WindowModel.Hide(View.GetComponentInParent<Window>());
        }
    }
}

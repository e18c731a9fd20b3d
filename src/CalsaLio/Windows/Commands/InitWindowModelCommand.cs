using strange.extensions.command.impl;
using strange.extensions.injector.api;

namespace CalsaLio.Windows.Commands
{
    /// <summary>
    /// Initialises the window model once every binding is in place.
    /// </summary>
    public class InitWindowModelCommand : Command
    {
        [Inject]
        public IWindowModel WindowModel { get; set; }

        public override void Execute()
        {
            WindowModel.Init();
        }
    }
}

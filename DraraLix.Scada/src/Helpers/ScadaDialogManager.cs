/*
 * Opens the screen details dialog each time a ShowScreenDetailsEvent is published. It then passes
 * the dialog's outcome to the callback carried in the message.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Scada.Interfaces;
using DraraLix.Scada.Views.Screens;

namespace DraraLix.Scada.Helpers
{
	public class ScadaDialogManager
	{
		private readonly IUnityContainer _uc;

		public ScadaDialogManager(IUnityContainer uc)
		{
			_uc = uc;
			var eventAggregator = uc.Resolve<IEventAggregator>();
            // The subscription is made in the constructor, so an instance must exist before the
            // event is published.
            eventAggregator.GetEvent<ShowScreenDetailsEvent>().Subscribe(ShowScreenDetails);
		}

		private void ShowScreenDetails(ShowScreenDetailsMessage message)
		{
			var child = new ScreenDetails(_uc.Resolve<IScreensViewModel>());
			// The callback runs when the window closes; a window closed without a result reports
			// false.
			child.Closed += (s, e) => message.Callback(child.DialogResult ?? false);
			child.ShowDialog();
		}
	}
}

/*
 * Keeps the Unity container it is given, and at construction resolves IEventAggregator from it
 * without keeping the result.
 */
using System.Windows;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using DraraLix.Common.Helpers;

namespace DraraLix.BaseData.Helpers
{

	public class BaseDataDialogManager
	{

		private readonly IUnityContainer _uc;

		#region Constructor

		public BaseDataDialogManager(IUnityContainer uc)
		{
			_uc = uc;

			_uc.Resolve<IEventAggregator>();	    
		}
		#endregion
	}

}

/*
 * Event arguments and handler delegate for a change of selection; the arguments carry only the
 * ComponentHost given when they are built.
 */
using System;

namespace DaldeRix.SkinEditor.Design
{
	public class SelectedChangedEventArgs : EventArgs
	{
		private ComponentHost _componentHost;

		public SelectedChangedEventArgs(ComponentHost componentHost)
		{
			_componentHost = componentHost;
		}

		public ComponentHost ComponentHost
		{
			get { return _componentHost; }
		}
	}

	public delegate void SelectedChangedEventHandler(object sender, SelectedChangedEventArgs e);
}

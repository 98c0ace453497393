using System.Windows.Forms;

namespace DaldeRix.Skins
{
	/// <summary>
	/// Base of every window of an application that a skin can change.
	/// </summary>
	public class SkinForm : Form
	{
	}
}

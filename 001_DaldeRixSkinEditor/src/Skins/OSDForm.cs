namespace DaldeRix.Skins
{
	/// <summary>
	/// Marks an on-screen-display window; OSD skins hold only these forms.
	/// </summary>
	public class OSDForm : SkinForm
	{
	}
}

using System.Windows;
using System.Windows.Markup;

namespace PriroRel.WPF.Renderers
{
    /// <summary>
    /// The native lists' templates (ListTemplates.xaml, built into the program).
    /// </summary>
    static class ListTemplates
    {
        /// <summary>
        /// Adds them to the running WPF application's resources, once.
        /// </summary>
        public static void AddToApplication()
        {
            ResourceDictionary resources = Application.Current.Resources;
            if (resources.Contains("CellTemplate"))
                return;
            using (var s = typeof(ListTemplates).Assembly.GetManifestResourceStream("PriroRel.WPF.Renderers.ListTemplates.xaml"))
                resources.MergedDictionaries.Add((ResourceDictionary)XamlReader.Load(s));
        }
    }
}

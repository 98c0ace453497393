using Xamarin.Forms;

namespace UIC.UIElementModels
{
    /// <summary>
    /// A grid's first column as a vertical group: each child gets a new row at the bottom, Auto
    /// high, or Star to take the height left.
    /// </summary>
    public class MyGridGroupVert : IGroup
    {
        readonly Grid _Grid;

        public MyGridGroupVert(Grid grid)
        {
            _Grid = grid;
        }

        public void AddChild(View view)
        {
            Add(view, GridLength.Auto);
        }

        public int AddStarChild(View view)
        {
            return Add(view, GridLength.Star);
        }

        private int Add(View view, GridLength height)
        {
            int row = _Grid.RowDefinitions.Count;
            _Grid.RowDefinitions.Add(new RowDefinition { Height = height });
            _Grid.Children.Add(view, 0, row);
            return row;
        }

        public void ClearChilds()
        {
            _Grid.Children.Clear();
            _Grid.RowDefinitions.Clear();
        }

        public int GetChildCount()
        {
            return _Grid.Children.Count;
        }

        public object IGroup_GetParent()
        {
            return _Grid;
        }

        public object IGroup_GetChild(int index)
        {
            return _Grid.Children[index];
        }
    }
}

using Xamarin.Forms;

namespace UIC.UIElementModels
{
    /// <summary>
    /// A grid's first row as a horizontal group: each child gets a new Auto column at the right,
    /// after the columns the grid already has.
    /// </summary>
    public class MyGridGroupHor : IGroup
    {
        readonly Grid _Grid;

        public MyGridGroupHor(Grid grid)
        {
            _Grid = grid;
        }

        public void AddChild(View view)
        {
            int column = _Grid.ColumnDefinitions.Count;
            _Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            _Grid.Children.Add(view, column, 0);
        }

        public object IGroup_GetParent()
        {
            return _Grid;
        }

        public object IGroup_GetChild(int index)
        {
            return _Grid.Children[index];
        }

        /// <summary>
        /// In a new Star column: the column's index.
        /// </summary>
        public int AddStarChild(View view)
        {
            int column = _Grid.ColumnDefinitions.Count;
            _Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            _Grid.Children.Add(view, column, 0);
            return column;
        }

        /// <summary>
        /// Removes the children and the columns they were given; the columns before them go too.
        /// </summary>
        public void ClearChilds()
        {
            _Grid.Children.Clear();
            _Grid.ColumnDefinitions.Clear();
        }

        public int GetChildCount()
        {
            return _Grid.Children.Count;
        }
    }
}

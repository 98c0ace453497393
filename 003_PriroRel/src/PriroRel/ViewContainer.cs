using Xamarin.Forms;

namespace PriroRel
{
    /// <summary>
    /// A view while it is animated: OnDestroy stops its animation where it is.
    /// </summary>
    public class ViewContainer
    {
        public readonly View View;

        public bool IsDestroyed { get; private set; }

        public ViewContainer(View view)
        {
            View = view;
        }

        public void OnDestroy()
        {
            IsDestroyed = true;
        }
    }
}

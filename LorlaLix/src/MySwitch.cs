/*
 * Wraps Android's Switch with frame, visibility and bottom-edge helpers matching the other My*
 * controls; SetFrame sets Left and Top only when positive and writes the layout size, leaving
 * placement to the parent that adds it.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace LorlaLix
{
    public class MySwitch : Switch
    {
        public object objData;
        private BaseController Controller { get; set; }

		public MySwitch(BaseController controller) : base(controller)
        {
			Controller = controller;
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

		public void SetFrame(float left, float top, float width, float height)
        {
			if (left > 0)
				Left = (int)left;

			if (top > 0)
				Top = (int)top;

			this.LayoutParameters.Width = (int)width;
			this.LayoutParameters.Height = (int)height;
        }

		public void SetHidden(bool isHidden)
		{
			// Hiding uses Gone rather than Invisible, so the switch also gives up its layout
			// space.
			if (isHidden == true)
			{
				Visibility = ViewStates.Gone;
			}
			else
			{
				Visibility = ViewStates.Visible;
			}
		}

        public float GetRectPosition()
        {
            // Bottom edge as layout height plus Y.
            return (this.LayoutParameters.Height + this.GetY());
        }
    }
}

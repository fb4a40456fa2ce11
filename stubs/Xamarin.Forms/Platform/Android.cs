// Stand-in for Xamarin.Forms.Platform.Android: the Forms activity and the renderers. SetPage walks the
// page's view tree; each Forms View whose type has an [assembly: ExportRenderer] gets its renderer, whose native
// control (SetNativeControl) goes into the activity's content view. Nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using ARelativeLayout = Android.Widget.RelativeLayout;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        global::Android.Views.View IVisualElementRenderer.View => this;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null) element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null) RemoveView(Control);
            Control = control;
            AddView(control);
        }
    }

    public class FormsApplicationActivity : Activity
    {
        [Obsolete("Please use LoadApplication(Application) instead")]
        public void SetPage(Page page)
        {
            var root = new ARelativeLayout(this);
            foreach (var view in Views(page))
            {
                var renderer = CreateRenderer(view);
                // A view with no exported renderer is skipped here, while Xamarin.Forms falls back
                // to its built-in renderers for standard views.
                if (renderer == null) continue;
                root.AddView(renderer.View);
                renderer.SetElement(view);
            }
            SetContentView(root);
        }

        /// <summary>
        /// Only ContentPage.Content is descended into, while Xamarin.Forms renders the page's whole
        /// element tree.
        /// </summary>
        static IEnumerable<View> Views(Element e)
        {
            if (e is View v) yield return v;
            if (e is ContentPage cp && cp.Content != null)
                foreach (var c in Views(cp.Content)) yield return c;
        }

        // [assembly: ExportRenderer(typeof(X), typeof(XRenderer))] をアプリと要素のアセンブリから探す
        IVisualElementRenderer CreateRenderer(View view)
        {
            var assemblies = new[] { AndroidHost.AppAssembly, view.GetType().Assembly }.Where(a => a != null).Distinct();
            var exports = assemblies.SelectMany(a => a.GetCustomAttributes<ExportRendererAttribute>()).ToList();
            for (var t = view.GetType(); t != null; t = t.BaseType)
            {
                var export = exports.FirstOrDefault(x => x.HandlerType == t);
                if (export == null) continue;
                var ctor = export.TargetType.GetConstructor(new[] { typeof(Context) });
                return (IVisualElementRenderer)(ctor != null ? ctor.Invoke(new object[] { this }) : Activator.CreateInstance(export.TargetType));
            }
            return null;
        }
    }

    [Obsolete("AndroidActivity is obsolete as of version 1.3, please use FormsApplicationActivity")]
    public class AndroidActivity : FormsApplicationActivity { }
}

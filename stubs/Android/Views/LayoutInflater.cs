// Stand-in for the Android platform (Mono.Android): Android.Views.LayoutInflater. Reads
// AndroidHost.ResourcesDir/layout/<name>.xml: element names are view classes (Android.Widget, Android.Views,
// Android.Webkit, or a full name such as android.support.v7.widget.Toolbar), made with their (Context) constructor.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Android.App;
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            string name = AndroidHost.ResourceName("layout", resource);
            string file = name == null ? null : Path.Combine(AndroidHost.ResourcesDir, "layout", name + ".xml");
            if (file == null || !File.Exists(file))
                throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
            var doc = new XmlDocument();
            doc.Load(file);
            var view = Create(doc.DocumentElement);
            // With attachToRoot false the root is ignored here, while Android still uses it to
            // build the view's layout parameters.
            if (root != null)
            {
                if (attachToRoot) { root.AddView(view); return root; }
            }
            return view;
        }

        View Create(XmlElement e)
        {
            var view = (View)Activator.CreateInstance(ViewType(e.Name), Context);
            string id = e.GetAttribute("id", AndroidNs);
            if (id.StartsWith("@+id/") || id.StartsWith("@id/"))
                view.Id = AndroidHost.ResourceId("id", id.Substring(id.IndexOf('/') + 1));
            view.LayoutParameters = new ViewGroup.LayoutParams(Size(e.GetAttribute("layout_width", AndroidNs)), Size(e.GetAttribute("layout_height", AndroidNs)));
            switch (e.GetAttribute("visibility", AndroidNs))
            {
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "gone": view.Visibility = ViewStates.Gone; break;
            }
            // The text is taken literally, so an @string/ reference is not looked up as Android
            // would.
            if (view is Android.Widget.TextView t && e.HasAttribute("text", AndroidNs)) t.Text = e.GetAttribute("text", AndroidNs);
            foreach (var c in e.ChildNodes.OfType<XmlElement>())
                ((ViewGroup)view).AddView(Create(c));
            return view;
        }

        // match_parent / fill_parent / wrap_content / NNdp / NNpx
        static int Size(string v)
        {
            if (v == "match_parent" || v == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            if (v.EndsWith("dp") || v.EndsWith("dip"))
                return (int)(float.Parse(v.TrimEnd('d', 'i', 'p'), System.Globalization.CultureInfo.InvariantCulture) * AndroidHost.Density + 0.5f);
            if (v.EndsWith("px")) return int.Parse(v.Substring(0, v.Length - 2));
            // A missing or unknown value falls back to wrap_content here, while Android throws
            // when layout_width or layout_height is missing.
            return ViewGroup.LayoutParams.WrapContent;
        }

        static Type ViewType(string name)
        {
            var asm = typeof(View).Assembly;
            Type t = null;
            if (name.Contains('.'))
                // android.support.v7.widget.Toolbar -> Android.Support.V7.Widget.Toolbar
                t = asm.GetType(string.Join(".", name.Split('.').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1))));
            else
                foreach (var ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
                    if ((t = asm.GetType(ns + name)) != null) break;
            return t ?? throw new InvalidOperationException("Binary XML file: Error inflating class " + name);
        }
    }
}

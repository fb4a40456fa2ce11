// Stand-in for Xamarin.Forms (core): bindable objects, elements, pages, Device.StartTimer and Forms.Init.
// Plain: values are kept per property and PropertyChanged is raised; nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.App;

namespace Xamarin.Forms
{
    public sealed class BindableProperty
    {
        BindableProperty(string propertyName, Type returnType, object defaultValue)
        {
            PropertyName = propertyName;
            DefaultValue = defaultValue ?? (returnType.IsValueType ? Activator.CreateInstance(returnType) : null);
        }

        public string PropertyName { get; }
        public object DefaultValue { get; }

        /// <summary>
        /// The declaringType argument is ignored here, while Xamarin.Forms keeps it as the
        /// property's DeclaringType.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
            => new BindableProperty(propertyName, returnType, defaultValue);
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public object GetValue(BindableProperty property)
        {
            lock (values) return values.TryGetValue(property, out var v) ? v : property.DefaultValue;
        }

        /// <summary>
        /// This stub raises only PropertyChanged, while Xamarin.Forms also raises PropertyChanging
        /// before it stores the new value.
        /// </summary>
        public void SetValue(BindableProperty property, object value)
        {
            object old = GetValue(property);
            if (Equals(old, value)) return;
            lock (values) values[property] = value;
            OnPropertyChanged(property.PropertyName);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public interface IElementController
    {
        void SetValueFromRenderer(BindableProperty property, object value);
    }

    public abstract class Element : BindableObject, IElementController
    {
        void IElementController.SetValueFromRenderer(BindableProperty property, object value) => SetValue(property, value);
    }

    public class VisualElement : Element { }

    public class View : VisualElement { }

    public class Page : VisualElement { }

    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage));

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
    }

    public static class Device
    {
        // Android ではコールバックは UI スレッドで走る
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            long ms = (long)interval.TotalMilliseconds;
            Action tick = null;
            tick = () => { if (callback()) AndroidHost.Post(tick, ms); };
            AndroidHost.Post(tick, ms);
        }
    }

    public static class Forms
    {
        // 何も準備しない (描画しない)
        public static void Init(Android.Content.Context activity, Android.OS.Bundle bundle) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        public ExportRendererAttribute(Type handler, Type target) { HandlerType = handler; TargetType = target; }

        public Type HandlerType { get; }
        public Type TargetType { get; }
    }
}

// Stand-in for the Xceed WPF toolkit (Xceed.Wpf.Toolkit): DoubleUpDown and IntegerUpDown as text boxes holding a nullable value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit.Primitives
{
    public abstract class UpDownBase<T> : TextBox where T : struct, IComparable<T>, IFormattable
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T?), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UpDownBase<T>)d).OnValueChanged((T?)e.OldValue, (T?)e.NewValue)));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(UpDownBase<T>));
        public event RoutedPropertyChangedEventHandler<object> ValueChanged { add { AddHandler(ValueChangedEvent, value); } remove { RemoveHandler(ValueChangedEvent, value); } }
        public T? Value { get { return (T?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        /// <summary>
        /// Minimum, Maximum and FormatString are plain properties here, so they cannot be bound or
        /// styled, unlike Xceed's toolkit, where they are dependency properties. The stub also has
        /// no spinner buttons and no Increment.
        /// </summary>
        public T? Minimum { get; set; }
        public T? Maximum { get; set; }
        public string FormatString { get; set; }

        protected virtual void OnValueChanged(T? oldValue, T? newValue)
        {
            if (newValue.HasValue && Minimum.HasValue && newValue.Value.CompareTo(Minimum.Value) < 0) { Value = Minimum; return; }
            if (newValue.HasValue && Maximum.HasValue && newValue.Value.CompareTo(Maximum.Value) > 0) { Value = Maximum; return; }
            Text = newValue.HasValue ? newValue.Value.ToString(FormatString, CultureInfo.CurrentCulture) : "";
            RaiseEvent(new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, ValueChangedEvent));
        }

        protected abstract bool TryParse(string text, out T value);

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            T v;
            if (string.IsNullOrEmpty(Text)) Value = null;
            else if (TryParse(Text, out v)) Value = v;
            base.OnLostFocus(e);
        }
    }
}

namespace Xceed.Wpf.Toolkit
{
    using Xceed.Wpf.Toolkit.Primitives;

    public class DoubleUpDown : UpDownBase<double>
    {
        protected override bool TryParse(string text, out double value) { return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value); }
    }

    public class IntegerUpDown : UpDownBase<int>
    {
        protected override bool TryParse(string text, out int value) { return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value); }
    }
}

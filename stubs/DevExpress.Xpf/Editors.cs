// Stand-in for DevExpress WPF (editors): the library is not served here. Plain WPF controls doing
// the same work; only the types and members this project uses.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public enum MaskType { None, Numeric }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void ValidateEventHandler(object sender, ValidationEventArgs e);

    public class ValidationEventArgs : RoutedEventArgs
    {
        public ValidationEventArgs(object value) { Value = value; }
        public object Value { get; }
        /// <summary>True until SetError marks the value invalid; a handler sets it to accept the value.</summary>
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; private set; }
        public void SetError(object errorContent) { ErrorContent = errorContent; IsValid = false; }
    }

    /// <summary>A text box whose text is also its EditValue; checked by Validate when it loses focus.</summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(TextEdit), new PropertyMetadata(null, OnEditValueChanged));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public MaskType MaskType { get; set; }
        public string Mask { get; set; }

        public event EditValueChangedEventHandler EditValueChanged;
        public event ValidateEventHandler Validate;

        static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (TextEdit)d;
            var text = Convert.ToString(e.NewValue);
            if (edit.Text != text)
                edit.Text = text;
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Convert.ToString(EditValue) != Text)
                EditValue = Text;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (MaskType == MaskType.Numeric && !e.Text.All(char.IsDigit))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            var args = new ValidationEventArgs(EditValue);
            Validate?.Invoke(this, args);
            if (!args.IsValid)
            {
                ToolTip = Convert.ToString(args.ErrorContent);
                BorderBrush = Brushes.Red;
            }
            else
            {
                ClearValue(ToolTipProperty);
                ClearValue(BorderBrushProperty);
            }
        }
    }

    public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);

    public class ClosePopupEventArgs : RoutedEventArgs
    {
    }

    /// <summary>A date picker whose Text reads "MM/dd/yyyy HH:mm:ss" in the invariant culture.</summary>
    public class DateEdit : DatePicker
    {
        public new string Text
        {
            get { return SelectedDate?.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) ?? ""; }
            set
            {
                DateTime date;
                SelectedDate = DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
            }
        }

        public DateTime? MaxValue
        {
            get { return DisplayDateEnd; }
            set { DisplayDateEnd = value; }
        }

        public event ClosePopupEventHandler PopupClosed;

        protected override void OnCalendarClosed(RoutedEventArgs e)
        {
            base.OnCalendarClosed(e);
            PopupClosed?.Invoke(this, new ClosePopupEventArgs());
        }
    }

    /// <summary>A toggle button that shows CheckedStateContent or UncheckedStateContent.</summary>
    public class ToggleSwitch : ToggleButton
    {
        public object CheckedStateContent { get; set; }
        public object UncheckedStateContent { get; set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Content = IsChecked == true ? CheckedStateContent : UncheckedStateContent;
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            Content = CheckedStateContent;
            base.OnChecked(e);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            Content = UncheckedStateContent;
            base.OnUnchecked(e);
        }
    }

    /// <summary>A check box.</summary>
    public class CheckEdit : CheckBox
    {
    }
}

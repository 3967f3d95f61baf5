/*
 * Declares four string dependency properties, Title and Key1 to Key3, each defaulting to null, so
 * markup and bindings can fill the control; the CLR properties only forward to GetValue and
 * SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Controls;

public partial class UCKeyboardShortcut
{
    /// <summary>
    /// Each registered name must match its wrapper property name, or XAML and bindings that use
    /// that name will not find the property.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(UCKeyboardShortcut), new PropertyMetadata(null));
    public static readonly DependencyProperty Key1Property = DependencyProperty.Register("Key1", typeof(string), typeof(UCKeyboardShortcut), new PropertyMetadata(null));
    public static readonly DependencyProperty Key2Property = DependencyProperty.Register("Key2", typeof(string), typeof(UCKeyboardShortcut), new PropertyMetadata(null));
    public static readonly DependencyProperty Key3Property = DependencyProperty.Register("Key3", typeof(string), typeof(UCKeyboardShortcut), new PropertyMetadata(null));
    public UCKeyboardShortcut()
    {
        InitializeComponent();
    }

    /// <summary>
    /// WPF bindings and XAML setters write the dependency property directly and skip this wrapper,
    /// so logic added here would not run for them.
    /// </summary>
    public string Title
    {
        get => (string) GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Key1
    {
        get => (string) GetValue(Key1Property);
        set => SetValue(Key1Property, value);
    }

    public string Key2
    {
        get => (string) GetValue(Key2Property);
        set => SetValue(Key2Property, value);
    }

    public string Key3
    {
        get => (string) GetValue(Key3Property);
        set => SetValue(Key3Property, value);
    }
}

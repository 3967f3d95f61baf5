/*
 * Panel header control that exposes its settings as dependency properties for XAML binding and
 * handles its own menu and button events. Choosing a view type from the menu writes the choice
 * into this panel's entry in the window view model's configuration, indexed by PanelNumber, then
 * clears that panel's collection. A left click toggles the options popup and a right click toggles
 * the hide popup; each handler closes the other popup, so at most one is open, and panel 0 never
 * shows the hide popup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JTAlertV2.Manager.Windows.Callsigns.Helpers;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.ControlsMainWindow;

/// <summary>
/// Interaction logic for PanelHeader.xaml
/// </summary>
public partial class PanelHeader : UserControl
{
    /// <summary>
    /// Each property below starts from the default registered here until XAML or a binding sets it:
    /// all decodes for the view type, callsign-country-status display, panel 0, no text, close and
    /// persist allowed, persisted set, and both popups and options off.
    /// </summary>
    public static readonly DependencyProperty ViewTypeProperty = DependencyProperty.Register("ViewType", typeof(ViewType), typeof(PanelHeader), new PropertyMetadata(ViewType.All_Decodes));

    public static readonly DependencyProperty CallDisplayTypeProperty = DependencyProperty.Register("CallDisplayType", typeof(CallDisplayType), typeof(PanelHeader), new PropertyMetadata(CallDisplayType.CallsignCountryStatus));

    public static readonly DependencyProperty PanelNumberProperty = DependencyProperty.Register("PanelNumber", typeof(int), typeof(PanelHeader), new PropertyMetadata(0));

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(PanelHeader), new PropertyMetadata(null));

    public static readonly DependencyProperty IsAllowCloseProperty = DependencyProperty.Register("IsAllowClose", typeof(bool), typeof(PanelHeader), new PropertyMetadata(true));

    public static readonly DependencyProperty IsAllowPersistProperty = DependencyProperty.Register("IsAllowPersist", typeof(bool), typeof(PanelHeader), new PropertyMetadata(true));

    public static readonly DependencyProperty IsPersistedProperty = DependencyProperty.Register("IsPersisted", typeof(bool), typeof(PanelHeader), new PropertyMetadata(true));

    public static readonly DependencyProperty IsOptionsPopupVisibleProperty = DependencyProperty.Register("IsOptionsPopupVisible", typeof(bool), typeof(PanelHeader), new PropertyMetadata(false));

    public static readonly DependencyProperty IsHidePopupVisibleProperty = DependencyProperty.Register("IsHidePopupVisible", typeof(bool), typeof(PanelHeader), new PropertyMetadata(false));

    public static readonly DependencyProperty IsHasOptionsProperty = DependencyProperty.Register("IsHasOptions", typeof(bool), typeof(PanelHeader), new PropertyMetadata(false));

    public PanelHeader()
    {
        this.InitializeComponent();
    }

    public ViewType ViewType
    {
        get => (ViewType)GetValue(ViewTypeProperty);
        set => SetValue(ViewTypeProperty, value);
    }

    public CallDisplayType CallDisplayType
    {
        get => (CallDisplayType)GetValue(CallDisplayTypeProperty);
        set => SetValue(CallDisplayTypeProperty, value);
    }

    public int PanelNumber
    {
        get => (int)GetValue(PanelNumberProperty);
        set => SetValue(PanelNumberProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public bool IsHasOptions
    {
        get => (bool)GetValue(IsHasOptionsProperty);
        set => SetValue(IsHasOptionsProperty, value);
    }

    public bool IsAllowClose
    {
        get => (bool)GetValue(IsAllowCloseProperty);
        set => SetValue(IsAllowCloseProperty, value);
    }

    public bool IsAllowPersist
    {
        get => (bool)GetValue(IsAllowPersistProperty);
        set => SetValue(IsAllowPersistProperty, value);
    }

    public bool IsPersisted
    {
        get => (bool)GetValue(IsPersistedProperty);
        set => SetValue(IsPersistedProperty, value);
    }

    public bool IsOptionsPopupVisible
    {
        get => (bool)GetValue(IsOptionsPopupVisibleProperty);
        set => SetValue(IsOptionsPopupVisibleProperty, value);
    }

    public bool IsHidePopupVisible
    {
        get => (bool)GetValue(IsHidePopupVisibleProperty);
        set => SetValue(IsHidePopupVisibleProperty, value);
    }

    /// <summary>
    /// Builds one ViewTypeModel for each ViewType value returned by Enum.GetValues, taking its
    /// description, header and persist flag from ViewTypeHelper; a fresh list is built on every
    /// call.
    /// </summary>
    private static List<ViewTypeModel> InitViewTypeList()
    {
        List<ViewTypeModel> vm = new();
        foreach (ViewType o in Enum.GetValues(typeof(ViewType)).Cast<ViewType>())
        {
            ViewTypeModel item = new()
            {
                Value = o,
                Name = ViewTypeHelper.GetDescription(o),
                Header = ViewTypeHelper.GetHeader(o),
                IsAllowPersist = ViewTypeHelper.IsAllowPersist(o)
            };
            vm.Add(item);
        }

        return vm;
    }

    /// <summary>
    /// Acts only when the sender is a MenuItem and this control's DataContext is a
    /// CallsignsWindowVM; the menu item's DataContext must be a ViewTypeModel, or the casts below
    /// throw.
    /// </summary>
    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
        if (sender is MenuItem mi)
        {
            if (DataContext is CallsignsWindowVM vm)
            {
                // PanelNumber indexes the configured panel list, so it must match an existing
                // entry.
                ViewType c = vm.Config.Panels.View[PanelNumber].ViewType;      // Current
                ViewType s = ((ViewTypeModel)mi.DataContext).Value;             // Selected

                vm.Config.Panels.View[PanelNumber].ViewType = s;
                // The header shows Name and the kept flag follows the type, as a type chosen
                // through PanelViewTypeChangedCommand sets them.
                vm.Config.Panels.View[PanelNumber].Name = ((ViewTypeModel)mi.DataContext).Header;
                vm.Config.Panels.View[PanelNumber].IsPersisted = vm.Config.ViewTypes.Property[s].IsPersisted;
                // Clearing runs last, once the panel's type, name and persist flag all hold the
                // new choice.
                vm.ClearViewCollection(this.PanelNumber);
            }
        }
    }

    /// <summary>
    /// Left click toggles the options popup and always closes the hide popup, so the two are never
    /// open together.
    /// </summary>
    private void Button_Click(object sender, RoutedEventArgs e)
    {
        this.IsOptionsPopupVisible = !this.IsOptionsPopupVisible;
        this.IsHidePopupVisible = false;
    }

    /// <summary>
    /// Right click always closes the options popup first; for panel 0 it stops there, so that panel
    /// never gets the hide popup, while other panels toggle it.
    /// </summary>
    private void Button_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        this.IsOptionsPopupVisible = false;

        if (this.PanelNumber == 0)
            return;

        this.IsHidePopupVisible = !this.IsHidePopupVisible;
    }

    /// <summary>
    /// The Yes and No handlers both only close the hide popup; neither changes any other state in
    /// this class.
    /// </summary>
    private void BtnYes_Click(object sender, RoutedEventArgs e)
    {
        this.IsHidePopupVisible = false;
    }

    private void BtnNo_Click(object sender, RoutedEventArgs e)
    {
        this.IsHidePopupVisible = false;
    }
}

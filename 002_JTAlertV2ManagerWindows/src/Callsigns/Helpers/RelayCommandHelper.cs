/*
 * Exposes the callsign window's mouse and menu actions as bindable commands: the CommunityToolkit
 * [RelayCommand] source generator turns each private method into an ICommand property named after
 * it plus "Command", for example MenuReply becomes MenuReplyCommand. Each command forwards to the
 * CallsignsWindowVM passed to the constructor, and this class keeps no state of its own besides
 * that reference. Menu commands first close the popup menu through vm.IsMenuPopupOpen and then
 * call the matching view-model handler. Mouse and click commands pass their parameter through
 * unchanged.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace JTAlertV2.Manager.Windows.Callsigns.Helpers
{
    public partial class RelayCommandHelper : ObservableObject
    {
        /// <summary>
        /// Target of every forwarded call, assigned once in the constructor and shared by all
        /// commands.
        /// </summary>
        private readonly CallsignsWindowVM  vm;

        public RelayCommandHelper(CallsignsWindowVM vm) 
        {
            this.vm = vm;

        }

        /// <summary>
        /// Generates TestCommand; its parameter is the element that raised the command, and OnTest
        /// decides from it whether the popup menu opens.
        /// </summary>
        [RelayCommand]
        private void Test(object o) { OnTest(o); }


        /// <summary>
        /// The parameter is handed to the view model as is, so its type is whatever the binding
        /// supplies and the view model interprets it.
        /// </summary>
        [RelayCommand]
        private void CallViewMouseEnter(object o) { vm.OnCallViewMouseEnter(o); }

        [RelayCommand]
        private void CallViewMouseLeave(object o) { vm.OnCallViewMouseLeave(o); }


        [RelayCommand]
        private void CallsignClick(object o) { vm.OnCallsignClick(o); }

        #region Menu Commands

        [RelayCommand]
        private void MenuReply() { OnMenuReply(); }
        /// <summary>
        /// Sets the pattern for every menu handler below: the popup is closed before the view-model
        /// action runs, so the menu is already dismissed even if that action throws.
        /// </summary>
        private void         OnMenuReply()

        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuReply();
        }

        [RelayCommand]
        private void MenuTooltip() { OnMenuTooltip(); }
        private void OnMenuTooltip()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuTooltip();
        }

        [RelayCommand]
        private void MenuQsoHistory() { OnMenuQsoHistory(); }
        private void OnMenuQsoHistory()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuQsoHistory();
        }

        [RelayCommand]
        private void MenuQrzBrowse() { OnMenuQrzBrowse(); }
        private void OnMenuQrzBrowse()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuQrzBrowse();
        }

        /// <summary>
        /// The list number is fixed in each method rather than read from a command parameter, so
        /// the three generated commands take no argument; for example MenuAddWanted2Command ends in
        /// vm.OnMenuAddWanted(2).
        /// </summary>
        [RelayCommand]
        private void MenuAddWanted1() { OnMenuAddWanted(1); }

        [RelayCommand]
        private void MenuAddWanted2() { OnMenuAddWanted(2); }

        [RelayCommand]
        private void MenuAddWanted3() { OnMenuAddWanted(3); }

        /// <summary>
        /// Shared by the three AddWanted commands; i is only ever 1, 2 or 3 from those callers.
        /// </summary>
        private void OnMenuAddWanted(int i)
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuAddWanted(i);
        }

        [RelayCommand]
        private void MenuDelWanted() { OnMenuDelWanted(); }
        private void OnMenuDelWanted()

        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuDelWanted();
        }

        #region Ignored

        [RelayCommand]
        private void MenuAddIgnored() { OnMenuAddIgnored(); }
        private void OnMenuAddIgnored()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuAddIgnored();
        }

        [RelayCommand]
        private void MenuDelIgnored() { OnMenuDelIgnored(); }
        private void OnMenuDelIgnored()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuDelIgnored();
        }

        [RelayCommand]
        private void MenuAddTempIgnored() { OnMenuAddTempIgnored(); }
        private void OnMenuAddTempIgnored()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuAddTempIgnored();
        }

        [RelayCommand]
        private void MenuDelTempIgnored() { OnMenuDelTempIgnored(); }
        private void OnMenuDelTempIgnored()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuDelTempIgnored();
        }
        #endregion

        [RelayCommand]
        private void MenuDeleteCall() { OnMenuDeleteCall(); }
        private void OnMenuDeleteCall()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuDeleteCall();
        }

        #region Text & Clipboard Commands

        [RelayCommand]
        private void MenuCopyCall() { OnMenuCopyCall(); }
        private void OnMenuCopyCall()
        {
            vm.IsMenuPopupOpen = false;
            vm.OnMenuCopyCall();
        }


        [RelayCommand]
        private void MenuTextMessage() { OnMenuTextMessage(); }

        private void OnMenuTextMessage()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuTextMessage();
        }

        [RelayCommand]
        private void MenuDxLabMultiLookup() { OnMenuDXLabMultiLookup(); }

        private void OnMenuDXLabMultiLookup()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuDXLabMultiLookup();
        }

        [RelayCommand]
        private void MenuDxKeeperLookup() { OnMenuDXKeeperLookup(); }

        private void OnMenuDXKeeperLookup()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuDXKeeperLookup();
        }

        [RelayCommand]
        private void MenuDxViewLookup() { OnMenuDXViewLookup(); }

        private void OnMenuDXViewLookup()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuDXViewLookup();
        }

        [RelayCommand]
        private void MenuPathfinderLookup() { OnMenuPathfinderLookup(); }

        private void OnMenuPathfinderLookup()
        {
            vm.IsMenuPopupOpen      = false;
            vm.OnMenuPathfinderLookup();
        }

        #endregion
        #endregion
        /// <summary>
        /// The popup is always set closed first. If the parameter is a FrameworkElement, the popup
        /// is reopened and the data item bound to that element (its DataContext) goes to
        /// OnCallsignClick, so the menu acts on the item under the click. Any other parameter, null
        /// included, leaves the popup closed and calls nothing on the view model.
        /// </summary>
        private void OnTest(object o)
        {
            vm.IsMenuPopupOpen = false;

            if (o is FrameworkElement element)
            {
                vm.IsMenuPopupOpen = true;
                vm.OnCallsignClick(element.DataContext);
             }
            else
            {
                vm.IsMenuPopupOpen = false;
            }
        }
    }
}

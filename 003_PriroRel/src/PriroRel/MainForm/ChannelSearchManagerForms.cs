/*
 * Binds the shared channel-search logic to the Forms UI by handing the base class the left menu
 * caption's search text panel controller. The virtual-keyboard and input-type hooks all delegate
 * to the DFOS input classes. The search options button appears only when the keyboard-type popup
 * can be shown, and the menu action opens that popup, whose answer goes back to the base class's
 * result handler.
 */
using System;
using PriroRel.Code;
using UIC.UIManager;

namespace PriroRel.MainForm
{
    /// <summary>
    /// Search manager for the Forms UI; binds the base search logic to the search text panel
    /// controller of the left menu caption.
    /// </summary>
    class ChannelSearchManagerForms : ChannelSearchManager
    {
        public ChannelSearchManagerForms()
            : base( MainUIManager.LeftMenuPanelCaptionModel.SearchTextPanelController )
        {

        }

        //********************************************
        public override bool IsNeedSearchOptionsButton()
        {
            return DFOS_InputTypeManager.IsPossibleShowPopupKeyboardTypeDialog();
        }
        
        //********************************************
        protected override bool IsVirtKeyboardPressent()
        {
            return DFOS_VirtKeyboard.bIsPressent;
        }
        //********************************************
        protected override bool IsEventFromVirualKeyboard(Object nativeArgs)
        {
            // An event counts as coming from the virtual keyboard whenever the hardware-keyboard
            // check rejects it.
            return !DFOS_VirtKeyboard.IsEventFromHardwareKeyboard(nativeArgs);
        }
        
        //********************************************
        public override void ISearchTextPanelOwner_OnMenu()
        {
            DFOS_InputTypeManager.ShowPopupKeyboardTypeDialog( _SearchTextPanel, true, OnShowPopupKeyboardTypeDialogResult );
        }
    }
}

using System.Collections.Generic;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
  using FtvAppWindows;

  public class PopupDialogsManager
  {  //вернет пустое, если диалогов нет
    /// <summary>
    /// Returns null when no dialog is open, when the top one is disappearing, or when a text box is
    /// required and absent.
    /// </summary>
    public static View IsAnyDialogOpened(bool onlyIfTextBox)
    {
      PopupBaseDialog p = CurrentDialog;
      if (p != null && !p.bDisappearing)
      {
        if (onlyIfTextBox)
        {
          if (CurrentDialog.IsTextBoxPresent())
          {
            return p.Content;
          }
          else
          {
            return null;
          }
        }
        else
        {
          return p.Content;
        }
      }
      return null;
    }

    public static bool IsAnyPopupMenu(PopupBaseDialog exclude = null)
    {
      try
      {
        List<PopupBaseDialog> dialogs = new List<PopupBaseDialog>();
        // Iterates a copy so dialogs opening or closing meanwhile cannot break the loop; any
        // failure reports no menu.
        dialogs.AddRange(_PopupStack);
        foreach (PopupBaseDialog p in dialogs)
        {
          if (p is PopupMyContextMenu)
          {
            if (p != exclude) return true;
          }
        }
      } catch
      {
      }
      return false;
    }

    public static View GetTopOpenedDialog() { return IsAnyDialogOpened(false); }

    public static void OnRotate()
    {
      CloseAll();
    }

    internal static void OnOpen(PopupBaseDialog p)
    {
      _PopupStack.Add(p);

      UIC.AppWindows.AutoHideTimer.bAnyContextMenu |= p is PopupMyContextMenu;
    }

    internal static void OnClose(PopupBaseDialog p, View focusBefore)
    {
      // Removal happens first so CurrentDialog already names the dialog left underneath.
      _PopupStack.Remove(p);

      // With no saved focus, focus moves to the dialog now on top, if one remains.
      if (CurrentDialog != null && focusBefore == null)
      { //был открыт ранее диалог, а этот мы закрыли и был фокус на этом диалоге - его переводим на найденный
        (p.OwnerAppWindow as AppWindowForms).FocusManager.DoAsyncRequestFocus(CurrentDialog);
      }
      else if (focusBefore != null)
      { //был открыт ранее фокус, ставим его (был сброшен при открытии нового)
        // On Win32 the target is announced first so the context menu does not flicker while focus
        // moves.
        if (CPC.Customization.GlobalCPC.CpcPlatform == CPC.Customization.ECpcPlatform.Win32)
        { //для win32 - некрасиво моргает контекстное меню - учитываем направление
          (p.OwnerAppWindow as AppWindowForms).FocusManager.ForecastSetFocus(focusBefore);
        }
        // The saved focus is restored on a later UI pass, after the closing dialog is gone.
        CPC.PlatformDepended.Sync.UIRunAsync(() =>
        {
          (p.OwnerAppWindow as AppWindowForms).FocusManager.FindFocus(focusBefore);
        });
      }
      
      // Recomputed from the whole stack, since closing one menu may leave others open.
      UIC.AppWindows.AutoHideTimer.bAnyContextMenu = IsAnyPopupMenu();
    }

    public static bool TryCloseTopDialog()
    {
      if (_PopupStack.Count == 0) return false;
      int LastInd = _PopupStack.Count - 1;
      _PopupStack[LastInd].Close();//будет закрыто
      return true;
    }

    public static void CloseAll()
    {
      if (_PopupStack.Count == 0) return;
      for (int ind = _PopupStack.Count - 1; ind >= 0; ind--)
      {
        _PopupStack[ind].Close();//будет закрыто
      }
      // Emptied explicitly so the stack ends empty even if a Close call leaves its dialog
      // registered.
      _PopupStack.Clear();
    }

    //закрыть все всплывающие окна, у которых меню создались более поздно чем кот.кнопка p нажата - например show menu закроет все, что создано позже
    public static void CloseAllOverThis(PopupBaseDialog p)
    {
      for (int ind = _PopupStack.Count - 1; ind >= 0; ind--)
      {
        // Dialogs below p, and p itself, stay open.
        if (_PopupStack[ind] == p) return; //продолжать закрывать не нужно
        _PopupStack[ind].Close();
      }
    }


    public static void OnDisplaySizeOrRotate()
    {
      foreach (PopupBaseDialog p in _PopupStack)
      {
        p.UpdateSize();
      }
    }

    private static List<PopupBaseDialog> _PopupStack = new List<PopupBaseDialog>();

    private static PopupBaseDialog CurrentDialog
    {
      get
      {
        if (_PopupStack.Count > 0)
        {
          return _PopupStack[_PopupStack.Count - 1];
        }
        return null;
      }
    }
  }
}

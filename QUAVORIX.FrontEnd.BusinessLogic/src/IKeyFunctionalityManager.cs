/*
 * Tracks keys that are disabled or hidden, with each set either from KeyData or from a key code
 * and key parameter, plus an Init method.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{

  public interface IKeyFunctionalityManager
  {
    bool IsKeyDisabled(KeyData key);

    void DisableKey(KeyData key);

    void DisableKey(int keyCode, int keyParam);

    bool IsKeyHidden(KeyData key);

    void HideKey(KeyData key);

    void HideKey(int keyCode, int keyParam);

    void Init();
  }

}

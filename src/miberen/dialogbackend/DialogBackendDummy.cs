/*
 * Provides a no-op dialog connector for modules without a real backend: creation succeeds, every
 * dialog request or check returns false, and button presses are dropped, so DialogManager callers
 * see a dialog that never shows.
 */
using galrerel;

namespace miberen
{
    public class DialogBackendDummy : DialogConnector
    {
        public DialogBackendDummy(string moduleIdentifier) : base(moduleIdentifier, "dummy", string.Empty)
        {}

        public override bool Create()
        {
            return true;
        }

        public override void Init()
        {}

        public override void Dispose()
        {}

        public override bool RequestDialog(DialogManager.RequestType requestType)
        {
            return false;
        }

        public override bool CheckShowDialog(DialogManager.RequestType requestType)
        {
            return false;
        }

        public override void SendDialogButtonPressed(int buttonNumber)
        {}
    }
}

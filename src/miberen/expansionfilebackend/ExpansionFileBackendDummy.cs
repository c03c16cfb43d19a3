/*
 * Supplies the expansion-file connector for modules without a real backend: creation always
 * succeeds, and each check immediately queues an available message to ExpansionFileManager, so
 * delegates are told files are present without any check being made.
 */
using galrerel;

namespace miberen
{
    public class ExpansionFileBackendDummy : ExpansionFileConnector
    {
        public ExpansionFileBackendDummy(string moduleIdentifier) : base(moduleIdentifier, "dummy", string.Empty)
        {}

        public override bool Create()
        {
            return true;
        }

        public override void Init()
        {}

        public override void Dispose()
        {}

        public override void CheckForExpansionFiles()
        {
            // directly send to core
            NativeMessageHandler.CreateMessage(ExpansionFileManager.Instance, (int)CallbackMethods.CALLBACK_ON_EXPANSIONFILE_AVAILABLE, ModuleIdentifier);
        }

    }
}

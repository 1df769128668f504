namespace App.DeviceEditor
{
    // Exists nowhere in the tree: written from its callers. Both follow a completed device step
    // (the production data written, an object added) with this text, as the ParamEditor shell
    // follows its completed commands with sPrikazProveden.
    internal static class ItemStyles
    {
        internal static string GetWarningPrefix()
        {
            return CommonCore.Properties.Resources.sPrikazProveden;
        }
    }
}

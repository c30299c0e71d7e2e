/*
 * Holds the module name that the endpoint passes to Ipc.CreateDataConnection.
 */
using Ixvera.Proglibs.Ipc2;
internal struct Defines
{
    public const string ModuleName = "ACCOUNTSETTINGS";
}

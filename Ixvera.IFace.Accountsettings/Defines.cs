/// <summary>
/// Holds a module name constant and three int-backed enums for job types, results and submitter
/// kinds.
/// </summary>
struct Defines
{
    public const string ModuleName = "ACCOUNTSETTINGS";
}
namespace Ixvera.IFace.Accountsettings
{
    public enum JobTypes : int
    {
        NotSpecified,
        Copy,
        IP,
        AP,
        System,
        Scan,
        Scan2mbx,
        MbxCopy
    };
    public enum ResultTypes : int
    {
        NotSpecified,
        Done,
        Abort,
        Stop,
        Deleted
    };
    /// <summary>
    /// Members number from zero in declaration order, so inserting or reordering members shifts
    /// their values.
    /// </summary>
    public enum SubmitterType : int
    {
        Jmf,
        Maint,
        Set,
        Lui,
        Network,
        Sra,
        ColorCalibration,
        Wsdprint
    };
}   

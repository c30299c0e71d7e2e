namespace Ixvera.IFace.Accountsettings
{
    /// <summary>
    /// Handed through the marshallers of records and lists; they never read from it.
    /// </summary>
    public interface IInterfaceBrokers
    {
    }
}

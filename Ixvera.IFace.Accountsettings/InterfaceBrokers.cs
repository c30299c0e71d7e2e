/*
 * Implements IInterfaceBrokers without adding any members.
 */
namespace Ixvera.IFace.Accountsettings
{
    public class InterfaceBrokers : IInterfaceBrokers
    {
    }
}

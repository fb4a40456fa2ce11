/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace LorlaLix
{
    public class DeviceService
    {

        public DeviceService()
        {
        }
    }
}

/*
 * Declares an empty internal class with no members.
 */
namespace Assets.Scripts.Managers.DataProviders
{
    class ServerConstants
    {

    }
}

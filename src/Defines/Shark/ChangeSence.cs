/*
 * Holds one integer constant, ChangeServerSocket, equal to 0.
 */
namespace Shark
{
    public static class ChangeSence
    {
        public const int ChangeServerSocket = 0;
    }
}

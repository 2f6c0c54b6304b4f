/*
 * Table ids; FORM_PKMODEL is the table with id 669.
 */
namespace Shark
{
    public static class TABLE
    {
        public const int FORM_PKMODEL = 669;
    }
}

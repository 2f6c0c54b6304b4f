/*
 * Three print kinds numbered 0 to 2, two of them with lowercase names.
 */
namespace Shark
{
    public enum EOppoPrintType
    {
        EOPT_Login = 0,
        entercli = 1,
        appgory = 2,
    }
}

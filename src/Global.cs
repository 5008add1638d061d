/*
 * Holds the user name for the whole process; Main sets it before the first window opens.
 */
namespace SingleTouchPayroll
{
    public static class Global
    {
        public static string GlobalUserName = "";
    }
}

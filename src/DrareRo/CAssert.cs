/*
 * Logs an error through CLOG.E when a condition is false or an object is null; execution always
 * continues and nothing is thrown.
 */
namespace DrareRo
{
    public static class CAssert
    {
        public static void AssertIfFalse(bool condition)
        {
            if (!condition)
            {
                CLOG.E("Assest.IsTrue Failed");
            }
        }

        public static void AssertIfFalse(bool condition, string message)
        {
            if (!condition)
            {
                CLOG.E(message);
            }
        }

        public static void AssertIfNull(object obj)
        {
            if (obj == null)
            {
                // The logged name is always the literal "obj", whatever the caller passed.
                CLOG.E("{0} is null", "obj");
            }
        }

        public static void AssertIfNull(object obj, string message)
        {
            if (obj == null)
            {
                CLOG.E("{0} is null msg:{1}", "obj", message);
            }
        }
    }
}

// Stand-in for the two UnityScript runtimes that the converted scripts import (Boo.Lang and
// UnityScript.Lang): only the members that src/ calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// UnityScript's "+" on a string and any value: the value's text appended to the string.
        /// </summary>
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(int value)
        {
            return value;
        }
    }
}

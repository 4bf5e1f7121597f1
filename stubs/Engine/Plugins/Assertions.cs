// Stand-in for the engine's UnityEngine.Assertions: Assert checks that throw an AssertionException
// when they fail.
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public partial class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    public static partial class Assert
    {
        /// <summary>
        /// These checks always run; Unity marks its Assert methods conditional on UNITY_ASSERTIONS,
        /// so builds without that symbol skip them.
        /// </summary>
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition) throw new AssertionException("Value was False", message);
        }
        public static void IsFalse(bool condition, string message = null)
        {
            if (condition) throw new AssertionException("Value was True", message);
        }
        public static void AreEqual<T>(T expected, T actual, string message = null)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual))
                throw new AssertionException("Values are not equal.\nExpected: " + expected + " == " + actual, message);
        }
        public static void IsNotNull(object value, string message = null)
        {
            if (value == null || (value is Object o && o == null)) throw new AssertionException("Value was Null", message);
        }
    }
}

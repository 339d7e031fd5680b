using System;
using RalroTor;
using NUnit.Framework;

namespace Unittest_on_lib
{
    /// <summary>
    /// In every test below, the constructor takes the username first and the password second.
    /// </summary>
    [TestFixture]
    public class UserTestSuite
    {
        [Test]
        //Test if the class accepts a entered name to be empty.
        //In this case, it should throw an exception.
        [ExpectedException(typeof(ArgumentNullException))]
        public void TestUser_Username_ExceptioThrown_EmptyOrWhitespace()
        {
            // An empty name must give ArgumentNullException, not ArgumentOutOfRangeException,
            // which separates it from the too-short case.
            string StringToTest = "";
            User UserToTest = new User(StringToTest, "123456");
        }

        //Test if the class accepts a name shorter than
        //three chars/letters to be valid.
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void TestUser_Username_ExceptioThrown_TooShort()
        {
            // Two characters is below the three-character minimum. A three-character name should
            // be accepted.
            string NameToTest = "Ib";
            User UserToTest = new User(NameToTest, "123456");
        }

        [Test]
        //Test if the username which has been assigned
        //to the username variable is a valid input.
        public void TestUser_Username_IsTrue()
        {
            string NameToTest = "Jonas Lind Pedersen";
            User UserToTest = new User(NameToTest, "123456");

            // The stored username must match the input exactly, including spaces and case.
            Assert.IsTrue(NameToTest == UserToTest.Username);

        }

        [Test]
        //Test if an exception is thrown when the password is empty
        [ExpectedException(typeof(ArgumentNullException))]
        public void TestUser_Password_ExceptioThrown_EmptyOrWhitespace()
        {
            // An empty password must give ArgumentNullException, the same as an empty username.
            string PasswordToTest = "";
            User UserToTest = new User("Jonas Lind Pedersen", PasswordToTest);
        }

        [Test]
        //Tests if an exception is thrown when the password has less than six
        //digits.
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void TestUser_Password_ExceptioThrown_TooShort()
        {
            // Three characters is below the six-character minimum, so "123456" is the shortest
            // valid password used here.
            string PasswordToTest = "123";
            User UserToTest = new User("Jonas Lind Pedersen", PasswordToTest);
        }

        [Test]
        public void TestUser_Password_IsTrue()
        {
            string PasswordToTest = "123456";
            User UserToTest = new User("Jonas Lind Pedersen", PasswordToTest);

            Assert.IsTrue(PasswordToTest == UserToTest.Password);
        }

    }
}

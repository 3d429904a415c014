/*
 * Declares an attribute whose single string argument the constructor ignores.
 */
using System;
using System.Security.Permissions;

namespace A
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
}

/*
 * An Exception subtype that declares no constructors, so only the parameterless one exists.
 */
using System;

namespace GALDETRO
{
    public class GaldetroException : Exception
    {
    }
}

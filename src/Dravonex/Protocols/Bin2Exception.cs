/*
 * A base exception carrying a message, plus two subclasses whose constructors supply fixed Russian
 * messages meaning unknown command and invalid data.
 */
using System;

namespace Dravonex.Protocols
{
    public class Bin2Exception : Exception
    {
        protected Bin2Exception() { }

        public Bin2Exception(String exception) : base(exception) { }

    }

    public class Bin2InvalidCommandException : Bin2Exception
    {
        public Bin2InvalidCommandException() : base("Неизвестная команда") { }
    }

    public class Bin2InvalidDataException : Bin2Exception
    {
        public Bin2InvalidDataException() : base("Некорректные данные") { }
    }
}

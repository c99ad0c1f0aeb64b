/*
 * Maps a result code through the Result enum: InvalidCommand and InvalidData throw their matching
 * exceptions, and any other code returns normally.
 */
namespace Dravonex.Protocols
{
    public static class Bin2ExceptionFactory
    {
        public static void throwByResult(int resultCode)
        {
            switch ((Result) resultCode)
            {
                case Result.InvalidCommand: throw new Bin2InvalidCommandException();
                case Result.InvalidData: throw new Bin2InvalidDataException();
            }
        }
    }
}

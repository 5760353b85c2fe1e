/*
 * Outcome of a licence operation: a success flag and a message. Because the constructor is
 * private, instances can be created only through Success and Failure.
 */
namespace EvsaLix.UI.Controllers
{
    public class LicenseResult
    {
        private LicenseResult(bool successful, string message)
        {
            Successful = successful;
            Message = message;
        }

        public bool Successful { get; }

        public string Message { get; }

        public static LicenseResult Failure(string message)
        {
            return new LicenseResult(false, message);
        }

        public static LicenseResult Success(string message)
        {
            return new LicenseResult(true, message);
        }
    }
}

// Stand-in for the paid Aspose.Email library's licence class: no licence is ever accepted, and the
// stand-in has no evaluation limits of its own.
using System;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("No licence is accepted by this stand-in.");
        }
    }
}

// A stand-in for the calibration suite's COM start-up (CalWinCOM), which is not here: it only hands
// the loader information on to the Bootstrapper.
using System;
using Cal.CalIO;

namespace CalWinCOM
{
    public class WinCOM_Bootstrapper
    {
        public WinCOM_Bootstrapper(LoaderInfo loader, string userName, DateTime started)
        {
            Loader = loader;
        }

        public LoaderInfo Loader { get; }
    }
}

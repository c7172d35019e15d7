// Stand-in for ZXing.Net.Mobile.Forms (not served by NuGet): the camera view. The phone's camera
// hands it each frame it sees with Analyze; frames are decoded with ZXing.Net using Options, and a
// decoded code is raised as OnScanResult only while the view is scanning and analysing.
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool? UseNativeScanning { get; set; }
        public bool? TryHarder { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    public class ZXingScannerView : View
    {
        bool isScanning;

        public event ScanResultDelegate OnScanResult;

        public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();

        /// <summary>Starting the camera also starts analysing its frames.</summary>
        public bool IsScanning
        {
            get { return isScanning; }
            set
            {
                isScanning = value;
                IsAnalyzing = value;
            }
        }

        public bool IsAnalyzing { get; set; }

        public bool IsTorchOn { get; private set; }

        public void ToggleTorch()
        {
            IsTorchOn = !IsTorchOn;
        }

        public void AutoFocus()
        {
        }

        /// <summary>Decodes one camera frame; returns whether a code was raised.</summary>
        public bool Analyze(LuminanceSource frame)
        {
            if (!IsScanning || !IsAnalyzing)
                return false;
            var reader = new BarcodeReaderGeneric();
            reader.Options.TryHarder = Options.TryHarder ?? false;
            if (Options.PossibleFormats.Count > 0)
                reader.Options.PossibleFormats = Options.PossibleFormats;
            Result result = reader.Decode(frame);
            if (result == null)
                return false;
            OnScanResult?.Invoke(result);
            return true;
        }
    }
}

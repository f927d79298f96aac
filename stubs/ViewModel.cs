// Stand-in for the vendor framework's burn view model (drives, discs and the burn engine). The
// device layer is not rebuilt: these types only hold what a drive would report, so the SDK's
// code can run. Only the members that src/ calls are here.
namespace Nero.Framework.Burn.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Nero.Framework.Burn.BurnAPIModel;

    /// <summary>
    /// The type of a disc.
    /// </summary>
    public enum MediaType
    {
        MediaType_NG_Missing,
        MediaType_NG_Unknown,
        MediaType_NG_Unsupported,
        MediaType_CD_Generic,
        MediaType_CD_R,
        MediaType_CD_ROM,
        MediaType_CD_RW,
        MediaType_DVD_R,
        MediaType_DVD_R_DoubleLayer,
        MediaType_DVD_RAM,
        MediaType_DVD_ROM,
        MediaType_DVD_RW,
        MediaType_DVDPlus_RAM_R,
        MediaType_DVDPlus_R_DoubleLayer,
        MediaType_DVDPlus_RW,
        MediaType_BD_Generic,
        MediaType_BD_RE,
        MediaType_BD_RE_DL,
        MediaType_BD_ROM,
        MediaType_BD_Recordable,
        MediaType_BD_Recordable_DL,
        MediaType_BD_Rewritable
    }

    /// <summary>
    /// The kind of compilation to burn.
    /// </summary>
    public enum CompilationType
    {
        CompilationType_DataDisc,
        CompilationType_AudioCd
    }

    /// <summary>
    /// How far a drive has got in recognizing its disc.
    /// </summary>
    public enum DiscRecognitionStatus
    {
        DiscRecognitionStatus_Unknown,
        DiscRecognitionStatus_NoDisc,
        DiscRecognitionStatus_NotSupported,
        DiscRecognitionStatus_Recognized
    }

    /// <summary>
    /// Whether a drive can be used.
    /// </summary>
    public enum DriveStatus
    {
        DriveStatus_NotAccessible,
        DriveStatus_Accessible
    }

    /// <summary>
    /// The session state of a disc.
    /// </summary>
    public enum SessionStatus
    {
        MediaSessionStatus_Blank,
        MediaSessionStatus_Appendable,
        MediaSessionStatus_Closed
    }

    /// <summary>
    /// A playing time.
    /// </summary>
    public struct MinutesSecondsFrames
    {
        public int minutes;
        public int seconds;
        public int frames;
    }

    /// <summary>
    /// A size as bytes and as playing time.
    /// </summary>
    public struct MediaSize
    {
        public long Bytes { get; set; }

        public MinutesSecondsFrames MinutesSecondsFrames { get; set; }
    }

    /// <summary>
    /// The capacities of a disc.
    /// </summary>
    public struct MediaCapacity
    {
        public MediaSize usedCapacity;
        public MediaSize blankDataDiscCapacity;
        public MediaSize blankAudioDiscCapacity;
    }

    /// <summary>
    /// A disc in a drive.
    /// </summary>
    public class OpticalMedia
    {
        public MediaType CurrentMediaType { get; set; }

        public MediaCapacity Capacity { get; set; }

        public SessionStatus SessionStatus { get; set; }
    }

    /// <summary>
    /// A drive, or the image recorder.
    /// </summary>
    public class OpticalDevice
    {
        public OpticalDevice()
        {
            MediaWriteSupport = new MediaType[0];
        }

        public IEnumerable<MediaType> MediaWriteSupport { get; set; }

        public char? DriveLetter { get; set; }

        public DriveStatus CurrentDriveStatus { get; set; }

        public DiscRecognitionStatus DiscRecognitionStatus { get; set; }

        public OpticalMedia CurrentDiscInDrive { get; set; }

        public bool IsImageRecorder { get; set; }
    }

    /// <summary>
    /// The burn engine; here it finds no drives.
    /// </summary>
    public class BurnEngine : IDisposable
    {
        public BurnEngine(BurnAPIBurnModel model)
        {
            Devices = new ObservableCollection<OpticalDevice>();
        }

        public ObservableCollection<OpticalDevice> Devices { get; private set; }

        public void Dispose()
        {
        }
    }
}

namespace Elnolin.Sdk.Tests
{
    using System;
    using System.Globalization;
    using Elnolin.Sdk.Burning;
    using Elnolin.Sdk.Converters;
    using Nero.Framework.Burn.ViewModel;
    using Xunit;

    /// <summary>
    /// The fixtures build drives and discs by hand, so every expected answer follows from the
    /// properties set here.
    /// </summary>
    public class BurnEngineExtensionsTests
    {
        private const CompilationType Data = CompilationType.CompilationType_DataDisc;
        private const CompilationType Audio = CompilationType.CompilationType_AudioCd;

        public BurnEngineExtensionsTests()
        {
            // The converters format with the current culture, so this pins "." as the decimal
            // separator in expected texts such as "4.38 GB".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Used capacity is always half the data bytes, so 737280000 gives 368640000. Audio time is
        /// set in whole minutes only.
        /// </summary>
        private static OpticalMedia Disc(MediaType type, long dataBytes = 0, int audioMinutes = 0)
        {
            var capacity = new MediaCapacity();
            capacity.usedCapacity.Bytes = dataBytes / 2;
            capacity.blankDataDiscCapacity.Bytes = dataBytes;
            capacity.blankAudioDiscCapacity.MinutesSecondsFrames = new MinutesSecondsFrames { minutes = audioMinutes };
            return new OpticalMedia { CurrentMediaType = type, Capacity = capacity };
        }

        /// <summary>
        /// The write list stays empty, so on these drives writability can only come from the disc
        /// type.
        /// </summary>
        private static OpticalDevice Drive(OpticalMedia disc, DiscRecognitionStatus status = DiscRecognitionStatus.DiscRecognitionStatus_Recognized)
        {
            return new OpticalDevice
            {
                DriveLetter = 'D',
                CurrentDriveStatus = DriveStatus.DriveStatus_Accessible,
                DiscRecognitionStatus = status,
                CurrentDiscInDrive = disc
            };
        }

        [Fact]
        public void WriterKindsComeFromTheWriteList()
        {
            var dvdWriter = new OpticalDevice { MediaWriteSupport = new[] { MediaType.MediaType_CD_R, MediaType.MediaType_DVD_R } };
            Assert.True(dvdWriter.IsDVDWriter());
            Assert.True(dvdWriter.IsCDWriter());
            Assert.False(dvdWriter.IsBluRayWriter());
            // A new device has an empty write list and is no writer of any kind.
            Assert.False(new OpticalDevice().IsCDWriter());
        }

        [Fact]
        public void DriveInfoMessageNamesLetterFamilyAndSize()
        {
            var drive = Drive(Disc(MediaType.MediaType_DVD_R, 4700372992));
            // 4700372992 / 1024^3 = 4.3776, which is rounded to two decimals.
            Assert.Equal("D: DVD 4.38 GB", drive.GetDriveInfoMessage(Data));
            drive.CurrentDriveStatus = DriveStatus.DriveStatus_NotAccessible;
            // The letter stays in the message, but the disc details give way to the access state.
            Assert.Equal("D: Drive not accessible", drive.GetDriveInfoMessage(Data));
        }

        /// <summary>
        /// The media type only counts once the disc is recognized. A recognized but missing disc
        /// reads the same as no disc.
        /// </summary>
        [Theory]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_Unknown, MediaType.MediaType_CD_R, "Checking drive...")]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_NoDisc, MediaType.MediaType_CD_R, "Please insert a disc")]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_NotSupported, MediaType.MediaType_CD_R, "No information available")]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_Recognized, MediaType.MediaType_NG_Missing, "Please insert a disc")]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_Recognized, MediaType.MediaType_NG_Unknown, "Unknown disc")]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_Recognized, MediaType.MediaType_NG_Unsupported, "No information available")]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_Recognized, MediaType.MediaType_BD_ROM, "BD 0:00 min")]
        [InlineData(DiscRecognitionStatus.DiscRecognitionStatus_Recognized, MediaType.MediaType_CD_ROM, "CD 0:00 min")]
        public void StateMessageFollowsRecognitionAndMediaType(DiscRecognitionStatus status, MediaType type, string expected)
        {
            // With no letter, the message has no "D: " prefix.
            var drive = Drive(Disc(type), status);
            drive.DriveLetter = null;
            Assert.Equal(expected, drive.GetDriveInfoMessage(Audio));
        }

        [Fact]
        public void TotalCapacityIsPlayingTimeForAudioAndSizeOtherwise()
        {
            // 737280000 / 1024^2 = 703.125, shown as 703.13 MB. The audio text comes from the
            // minutes alone, not from the bytes.
            var disc = Disc(MediaType.MediaType_CD_R, 737280000, 80);
            Assert.Equal("80:00 min", disc.TotalCapacityToString(Audio));
            Assert.Equal("703.13 MB", disc.TotalCapacityToString(Data));
        }

        [Fact]
        public void CapacityFiguresComeFromTheDiscUnlessItIsUnknown()
        {
            var disc = Disc(MediaType.MediaType_CD_R, 737280000, 80);
            Assert.False(disc.IsUnknown());
            Assert.Equal(368640000UL, disc.GetUsedCapacity());
            Assert.Equal(737280000UL, disc.GetTotalDataCapacity());
            // 80 × 60 seconds × 176400 bytes per second = 846720000.
            Assert.Equal(846720000UL, disc.GetTotalAudioCapacity());

            // An unknown disc reports zero for every figure, even though its capacity is still
            // set.
            disc.CurrentMediaType = MediaType.MediaType_NG_Unknown;
            Assert.True(disc.IsUnknown());
            Assert.Equal(0UL, disc.GetUsedCapacity());
            Assert.Equal(0UL, disc.GetTotalDataCapacity());
            Assert.Equal(0UL, disc.GetTotalAudioCapacity());
        }

        [Fact]
        public void NegativeAudioTimeGivesNoCapacity()
        {
            var disc = Disc(MediaType.MediaType_CD_R);
            var capacity = disc.Capacity;
            // The minutes alone are positive, yet a frame count of -1 is expected to give 0.
            capacity.blankAudioDiscCapacity.MinutesSecondsFrames = new MinutesSecondsFrames { minutes = 80, frames = -1 };
            disc.Capacity = capacity;
            Assert.Equal(0UL, disc.GetTotalAudioCapacity());
        }

        [Fact]
        public void DriveAndDiscStateFollowTheDisc()
        {
            // SessionStatus defaults to blank, so this CD-RW counts as both empty and erasable.
            var drive = Drive(Disc(MediaType.MediaType_CD_RW));
            Assert.True(drive.IsDriveAccessible());
            Assert.True(drive.IsDiscInserted());
            Assert.True(drive.IsDiscEmpty());
            Assert.True(drive.IsErasableDisc());

            drive.CurrentDiscInDrive = Disc(MediaType.MediaType_DVD_RAM);
            // The test expects a closed DVD-RAM to be neither empty nor erasable.
            drive.CurrentDiscInDrive.SessionStatus = SessionStatus.MediaSessionStatus_Closed;
            Assert.False(drive.IsDiscEmpty());
            Assert.False(drive.IsErasableDisc());

            // A disc object of a missing type counts as no disc, the same as null.
            drive.CurrentDiscInDrive = Disc(MediaType.MediaType_NG_Missing);
            Assert.False(drive.IsDiscInserted());
            drive.CurrentDiscInDrive = null;
            Assert.False(drive.IsDiscInserted());
            Assert.False(drive.IsDiscEmpty());
        }

        [Fact]
        public void DiscFamilyUsesReadListsAndWritableChecksUseWriteLists()
        {
            // A read-only Blu-ray counts for the family check but not the writable one, and the
            // write list plays no part in either.
            var drive = Drive(Disc(MediaType.MediaType_BD_ROM));
            Assert.True(drive.IsBluRayInserted());
            Assert.False(drive.IsWritableBluRayInserted());
            Assert.False(drive.IsDVDInserted());
            Assert.False(drive.IsCDInserted());

            drive.CurrentDiscInDrive = Disc(MediaType.MediaType_DVD_R);
            Assert.True(drive.IsDVDInserted());
            Assert.True(drive.IsWritableDVDInserted());
            Assert.False(drive.IsWritableCDInserted());

            drive.CurrentDiscInDrive = Disc(MediaType.MediaType_CD_R);
            Assert.True(drive.IsCDInserted());
            Assert.True(drive.IsWritableCDInserted());
        }

        [Fact]
        public void ImageRecorderHoldsAnyBlankDiscButIsNotErasable()
        {
            // The recorder has no disc object and no recognition status, yet it counts as holding
            // a blank writable disc of every family. Its message follows the default unknown
            // status.
            var recorder = new OpticalDevice { IsImageRecorder = true, CurrentDriveStatus = DriveStatus.DriveStatus_Accessible };
            Assert.True(recorder.IsDiscInserted());
            Assert.True(recorder.IsDiscEmpty());
            Assert.True(recorder.IsWritableDVDInserted());
            Assert.True(recorder.IsWritableBluRayInserted());
            Assert.True(recorder.IsWritableCDInserted());
            Assert.True(recorder.IsDVDInserted());
            Assert.True(recorder.IsBluRayInserted());
            Assert.True(recorder.IsCDInserted());
            Assert.False(recorder.IsErasableDisc());
            Assert.Equal("Checking drive...", recorder.GetDriveInfoMessage(Data));
        }

        [Fact]
        public void NullDeviceOrMediaIsRefusedExceptByTheFamilyChecks()
        {
            // Extension methods can be called on null receivers. Most of them throw, but the
            // family checks answer false.
            OpticalDevice device = null;
            OpticalMedia media = null;
            Assert.Throws<ArgumentNullException>(() => device.GetDriveInfoMessage(Data));
            Assert.Throws<ArgumentNullException>(() => device.IsDiscInserted());
            Assert.Throws<ArgumentNullException>(() => device.IsErasableDisc());
            Assert.Throws<ArgumentNullException>(() => media.TotalCapacityToString(Data));
            Assert.Throws<ArgumentNullException>(() => media.TotalCapacityToString(Audio));
            Assert.False(device.IsDVDInserted());
            Assert.False(device.IsBluRayInserted());
            Assert.False(device.IsCDInserted());
        }

        [Theory]
        [InlineData(1023UL, "1023 bytes")]
        [InlineData(1024UL, "1.00 KB")]
        [InlineData(1099511627776UL, "1.00 TB")]
        [InlineData(2251799813685248UL, "2048.00 TB")]
        public void SizeTextUsesTheLargestUnitOfAtLeastOne(ulong bytes, string expected)
        {
            Assert.Equal(expected, FileSizeToStringConverter.Parse(bytes));
        }

        [Theory]
        [InlineData(176399UL, "0:00 min")]
        [InlineData(10584000UL, "1:00 min")]
        public void PlayingTimeRoundsDownToWholeSeconds(ulong bytes, string expected)
        {
            Assert.Equal(expected, FileSizeToAudioCDMinutesConverter.Parse(bytes));
        }
    }
}

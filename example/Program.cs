namespace Elnolin.Sdk.Example
{
    using System;
    using Elnolin.Sdk.Burning;
    using Nero.Framework.Burn.ViewModel;

    /// <summary>
    /// Fills a few drives as the host would (from the stand-ins in stubs/) and prints what the SDK
    /// says of each.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Each drive is printed once for a data and once for an audio compilation, because the
        /// message and the capacity it shows depend on the compilation type.
        /// </summary>
        public static void Main()
        {
            var blankDvd = new OpticalMedia { CurrentMediaType = MediaType.MediaType_DVD_R };
            var dvdCapacity = new MediaCapacity();
            // 4700372992 / 1024^3 = 4.3776, so the data message shows this disc as 4.38 GB.
            dvdCapacity.blankDataDiscCapacity.Bytes = 4700372992;
            blankDvd.Capacity = dvdCapacity;

            var blankCd = new OpticalMedia { CurrentMediaType = MediaType.MediaType_CD_R };
            var cdCapacity = new MediaCapacity();
            cdCapacity.blankDataDiscCapacity.Bytes = 737280000;
            // Audio capacity is set as playing time, not bytes: 80 minutes is 80 × 60 × 176400 =
            // 846720000 bytes.
            cdCapacity.blankAudioDiscCapacity.MinutesSecondsFrames = new MinutesSecondsFrames { minutes = 80 };
            blankCd.Capacity = cdCapacity;

            var drives = new[]
            {
                Drive('D', new[] { MediaType.MediaType_CD_R, MediaType.MediaType_DVD_R }, blankDvd),
                Drive('E', new[] { MediaType.MediaType_CD_R, MediaType.MediaType_CD_RW }, blankCd),
                new OpticalDevice { DriveLetter = 'F', CurrentDriveStatus = DriveStatus.DriveStatus_Accessible, DiscRecognitionStatus = DiscRecognitionStatus.DiscRecognitionStatus_NoDisc },
                new OpticalDevice { IsImageRecorder = true, CurrentDriveStatus = DriveStatus.DriveStatus_Accessible, DiscRecognitionStatus = DiscRecognitionStatus.DiscRecognitionStatus_Recognized, CurrentDiscInDrive = new OpticalMedia { CurrentMediaType = MediaType.MediaType_NG_Unknown } },
                new OpticalDevice { DriveLetter = 'G', CurrentDriveStatus = DriveStatus.DriveStatus_NotAccessible }
            };

            foreach (var drive in drives)
            {
                Console.WriteLine(drive.GetDriveInfoMessage(CompilationType.CompilationType_DataDisc));
                Console.WriteLine("  audio CD: " + drive.GetDriveInfoMessage(CompilationType.CompilationType_AudioCd));
                Console.WriteLine("  writer DVD/BD/CD: {0}/{1}/{2}", YesNo(drive.IsDVDWriter()), YesNo(drive.IsBluRayWriter()), YesNo(drive.IsCDWriter()));
                Console.WriteLine("  disc inserted/empty/erasable: {0}/{1}/{2}", YesNo(drive.IsDiscInserted()), YesNo(drive.IsDiscEmpty()), YesNo(drive.IsErasableDisc()));
                Console.WriteLine("  DVD/BD/CD inserted: {0}/{1}/{2}", YesNo(drive.IsDVDInserted()), YesNo(drive.IsBluRayInserted()), YesNo(drive.IsCDInserted()));
                Console.WriteLine("  writable DVD/BD/CD inserted: {0}/{1}/{2}", YesNo(drive.IsWritableDVDInserted()), YesNo(drive.IsWritableBluRayInserted()), YesNo(drive.IsWritableCDInserted()));
            }
        }

        /// <summary>
        /// Every drive built here is accessible and holds a recognized disc, and its write list
        /// alone decides the writer answers.
        /// </summary>
        private static OpticalDevice Drive(char letter, MediaType[] writes, OpticalMedia disc)
        {
            return new OpticalDevice
            {
                DriveLetter = letter,
                MediaWriteSupport = writes,
                CurrentDriveStatus = DriveStatus.DriveStatus_Accessible,
                DiscRecognitionStatus = DiscRecognitionStatus.DiscRecognitionStatus_Recognized,
                CurrentDiscInDrive = disc
            };
        }

        private static string YesNo(bool value)
        {
            return value ? "yes" : "no";
        }
    }
}

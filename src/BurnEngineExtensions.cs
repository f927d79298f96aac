namespace Elnolin.Sdk.Burning
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Nero.Framework.Burn.ViewModel;
    using Elnolin.Sdk.Converters;
    using Elnolin.Sdk.Localizations;

    /// <summary>
    /// Extension helpers that classify drives and inserted discs by matching MediaType against the
    /// fixed lists below. An image recorder counts as holding any disc, except in IsErasableDisc.
    /// </summary>
    public static class BurnEngineExtensions
    {
        /// <summary>
        /// Burn specific write supported media type only for DVD.
        /// </summary>
        private static readonly MediaType[] WritableDVDMediaType = new[]
            {
                MediaType.MediaType_DVDPlus_RAM_R,
                MediaType.MediaType_DVDPlus_R_DoubleLayer,
                MediaType.MediaType_DVDPlus_RW,
                MediaType.MediaType_DVD_R,
                MediaType.MediaType_DVD_R_DoubleLayer,
                MediaType.MediaType_DVD_RAM,
                MediaType.MediaType_DVD_RW
            };

        /// <summary>
        /// Burn specific write supported media type only for Blu-ray.
        /// </summary>
        private static readonly MediaType[] WritableBluRayMediaType = new[]
            {
                MediaType.MediaType_BD_Generic,
                MediaType.MediaType_BD_RE,
                MediaType.MediaType_BD_RE_DL,
                MediaType.MediaType_BD_Recordable,
                MediaType.MediaType_BD_Recordable_DL
            };

        /// <summary>
        /// Burn specific write supported media type only for CD.
        /// </summary>
        private static readonly MediaType[] WritableCdMediaType = new[]
            {
                MediaType.MediaType_CD_Generic,
                MediaType.MediaType_CD_R,
                MediaType.MediaType_CD_RW
            };

        /// <summary>
        /// Burn specific read supported media type only for Blu-ray.
        /// </summary>
        private static readonly MediaType[] BluRayMediaType = new[]
            {
                MediaType.MediaType_BD_Generic,
                MediaType.MediaType_BD_RE,
                MediaType.MediaType_BD_RE_DL,
                MediaType.MediaType_BD_ROM,
                MediaType.MediaType_BD_Recordable,
                MediaType.MediaType_BD_Recordable_DL,
                MediaType.MediaType_BD_Rewritable
            };

        /// <summary>
        /// Burn specific read supported media type only for CD.
        /// </summary>
        private static readonly MediaType[] CDMediaType = new[]
            {
                MediaType.MediaType_CD_Generic,
                MediaType.MediaType_CD_R,
                MediaType.MediaType_CD_ROM,
                MediaType.MediaType_CD_RW
            };

        /// <summary>
        /// Burn specific read supported media type only for DVD.
        /// </summary>
        private static readonly MediaType[] DVDMediaType = new[]
            {
                MediaType.MediaType_DVDPlus_RAM_R,
                MediaType.MediaType_DVDPlus_R_DoubleLayer,
                MediaType.MediaType_DVDPlus_RW,
                MediaType.MediaType_DVD_R,
                MediaType.MediaType_DVD_R_DoubleLayer,
                MediaType.MediaType_DVD_RAM,
                MediaType.MediaType_DVD_ROM,
                MediaType.MediaType_DVD_RW
            };

        /// <summary>
        /// Media types treated as erasable by IsErasableDisc. DVD_RAM and BD_Rewritable are not in
        /// this list.
        /// </summary>
        private static readonly MediaType[] RWMediaType = new[]
            {
                MediaType.MediaType_BD_RE,
                MediaType.MediaType_BD_RE_DL,
                MediaType.MediaType_CD_RW,
                MediaType.MediaType_DVDPlus_RW,
                MediaType.MediaType_DVD_RW
            };

        /// <summary>
        /// Burn specific media type for CD,DVD and BD ; Blank disk
        /// </summary>
        private static readonly MediaType[] UnknownMediaType = new[]
            {
                MediaType.MediaType_NG_Missing,
                MediaType.MediaType_NG_Unknown,
                MediaType.MediaType_NG_Unsupported
            };

        /// <summary>
        /// Determines whether device is DVD writer.
        /// </summary>
        /// <param name="device">The device instance.</param>
        /// <returns>True when device is a DVD writer, false otherwise.</returns>
        public static bool IsDVDWriter(this OpticalDevice device)
        {
            // device must not be null; unlike the other public helpers, there is no argument check
            // on this path.
            return IsSpecificWritingSupported(device, WritableDVDMediaType);
        }

        /// <summary>
        /// Determines whether device is BD writer.
        /// </summary>
        /// <param name="device">The device instance.</param>
        /// <returns>True when device is a BD writer, false otherwise.</returns>
        public static bool IsBluRayWriter(this OpticalDevice device)
        {
            return IsSpecificWritingSupported(device, WritableBluRayMediaType);
        }

        /// <summary>
        /// Determines whether device is CD writer.
        /// </summary>
        /// <param name="device">The device instance.</param>
        /// <returns>True when device is a CD writer, false otherwise.</returns>
        public static bool IsCDWriter(this OpticalDevice device)
        {
            return IsSpecificWritingSupported(device, WritableCdMediaType);
        }

        /// <summary>
        /// Determines whether device supports writing specific media type.
        /// </summary>
        /// <param name="device">The device instance.</param>
        /// <param name="specificTypes">The media type.</param>
        /// <returns>True when device supports writing specific media type, false otherwise.</returns>
        private static bool IsSpecificWritingSupported(this OpticalDevice device, MediaType[] specificTypes)
        {
            // Writing is supported when the drive's write list shares at least one entry with
            // specificTypes. An empty write list yields false.
            return device.MediaWriteSupport.Any()
                   && device.MediaWriteSupport.Intersect(specificTypes).Any();
        }

        /// <summary>
        /// Gets the message with drive information.
        /// </summary>
        /// <param name="device">The device instance.</param>
        /// <param name="compilationType">Type of the compilation.</param>
        /// <returns>The message with drive information</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider")]
        public static string GetDriveInfoMessage(this OpticalDevice device, CompilationType compilationType)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            string message = string.Empty;

            // A non-empty letter is prefixed with a colon and a space. For example, letter D gives
            // "D: " followed by the state text.
            if (!string.IsNullOrEmpty(device.DriveLetter.ToString()))
            {
                message += device.DriveLetter.ToString() + ": ";
            }

            // Drive state is only queried when the drive is accessible. Any other DriveStatus
            // gives the not-accessible text.
            if (device.IsDriveAccessible())
            {
                message += device.GetStateMessage(compilationType);
            }
            else
            {
                message += Strings.IDS_DRIVE_NOT_ACCESSIBLE;
            }

            return message;
        }

        /// <summary>
        /// Gets the state message.
        /// </summary>
        /// <param name="device">The device instance.</param>
        /// <param name="compilationType">Type of the compilation.</param>
        /// <returns>The message with the current device state.</returns>
        private static string GetStateMessage(this OpticalDevice device, CompilationType compilationType)
        {
            string message = string.Empty;

            //  check the disc recognition status
            if (device.DiscRecognitionStatus == DiscRecognitionStatus.DiscRecognitionStatus_Unknown)
            {
                // Unknown recognition status means detection has not finished yet, so the message
                // says the drive is still being checked.
                message = Strings.IDS_CHECKING_DRIVE;
            }
            else if (device.DiscRecognitionStatus == DiscRecognitionStatus.DiscRecognitionStatus_NoDisc)
            {
                message = Strings.IDS_INSERT_DISC;
            }
            else if (device.DiscRecognitionStatus == DiscRecognitionStatus.DiscRecognitionStatus_NotSupported)
            {
                message = Strings.IDS_NO_INFORMATION_AVAILABLE;
            }
            else if (device.DiscRecognitionStatus == DiscRecognitionStatus.DiscRecognitionStatus_Recognized)
            {
                // Only a recognized disc is asked for its media type and capacity.
                message = device.CurrentDiscInDrive.GetStateMessage(compilationType);
            }

            // is no information message
            if (string.IsNullOrEmpty(message))
            {
                // Covers recognition statuses not handled above, and media types matching none of
                // the lists, which return an empty string.
                message = Strings.IDS_NO_INFORMATION_AVAILABLE;
            }

            return message;
        }

        /// <summary>
        /// Converts media's time length or data length to string
        /// </summary>
        /// <param name="media">Optical media</param>
        /// <param name="compilationType">Type of the compilation</param>
        /// <returns>
        /// A <see cref="string"/> that represents the media.
        /// </returns>
        public static string TotalCapacityToString(this OpticalMedia media, CompilationType compilationType)
        {
            // Audio CD compilations show capacity as playing time. Every other compilation type
            // shows data size in bytes.
            if (compilationType == CompilationType.CompilationType_AudioCd)
            {
                return FileSizeToAudioCDMinutesConverter.Parse(media.GetTotalAudioCapacity());
            }

            // A null media reaches GetTotalDataCapacity or GetTotalAudioCapacity, which throw
            // ArgumentNullException.
            return FileSizeToStringConverter.Parse(media.GetTotalDataCapacity());
        }

        /// <summary>
        /// Gets the state message.
        /// </summary>
        /// <param name="media">The optical media.</param>
        /// <param name="compilationType">Type of the compilation.</param>
        /// <returns>The message with the media.</returns>
        private static string GetStateMessage(this OpticalMedia media, CompilationType compilationType)
        {
            string message = string.Empty;

            MediaType mediaType = media.CurrentMediaType;

            // The NG types are checked before the family lists. None of the NG types appears in
            // the BD, DVD or CD lists.
            if (mediaType == MediaType.MediaType_NG_Missing)
            {
                message = Strings.IDS_INSERT_DISC;
            }
            else if (mediaType == MediaType.MediaType_NG_Unknown)
            {
                message = Strings.IDS_UNKNOWN_DISC;
            }
            else if (mediaType == MediaType.MediaType_NG_Unsupported)
            {
                message = Strings.IDS_NO_INFORMATION_AVAILABLE;
            }
            else if (BluRayMediaType.Contains(mediaType))
            {
                message = Strings.IDS_MEDIA_TYPE_BD + " " + media.TotalCapacityToString(compilationType);
            }
            else if (DVDMediaType.Contains(mediaType))
            {
                message = Strings.IDS_MEDIA_TYPE_DVD + " " + media.TotalCapacityToString(compilationType);
            }
            else if (CDMediaType.Contains(mediaType))
            {
                message = Strings.IDS_MEDIA_TYPE_CD + " " + media.TotalCapacityToString(compilationType);
            }

            // Empty when the type is in none of the lists; the caller replaces that with the
            // no-information text.
            return message;
        }

        /// <summary>
        /// Gets the used capacity of a media.
        /// </summary>
        /// <param name="media">An instance of OpticalMedia.</param>
        /// <returns>The used storage capacity of the given media.</returns>
        /// <exception cref="ArgumentNullException">If media is null.</exception>
        public static ulong GetUsedCapacity(this OpticalMedia media)
        {
            if (media == null)
            {
                throw new ArgumentNullException("media");
            }

            // Missing, unknown and unsupported media report zero instead of reading Capacity.
            if (media.IsUnknown())
            {
                return 0;
            }

            // Convert.ToUInt64 throws OverflowException if the engine reports a negative byte
            // count.
            return Convert.ToUInt64(media.Capacity.usedCapacity.Bytes);
        }

        /// <summary>
        /// Gets the total capacity of an audio media.
        /// </summary>
        /// <remarks>176400 == 44100 * 2 * 2 == sample rate * channels * bytes per sample</remarks>
        /// <param name="media">An instance of OpticalMedia.</param>
        /// <returns>The total storage capacity of the given audio media.</returns>
        /// <exception cref="ArgumentNullException">If media is null.</exception>
        public static ulong GetTotalAudioCapacity(this OpticalMedia media)
        {
            if (media == null)
            {
                throw new ArgumentNullException("media");
            }

            if (media.IsUnknown())
            {
                return 0;
            }

            MinutesSecondsFrames mmSs = media.Capacity.blankAudioDiscCapacity.MinutesSecondsFrames;
            // Guards the ulong casts below: a negative minute or second value would otherwise wrap
            // to a huge capacity.
            if (mmSs.frames < 0 || mmSs.minutes < 0 || mmSs.seconds < 0)
            {
                return 0;
            }

            // Frames are not counted, so capacity is rounded down to whole seconds.
            ulong totalSeconds = (ulong)mmSs.minutes * 60 + (ulong)mmSs.seconds;
            // Converts playing time to 16-bit stereo 44.1 kHz PCM bytes. For example, 80 min 0 s
            // is 4800 s, and 4800 × 176400 = 846,720,000 bytes.
            return FileSizeToAudioCDMinutesConverter.BytesPerSecond * totalSeconds;
        }

        /// <summary>
        /// Gets the total capacity of a data media.
        /// </summary>
        /// <param name="media">An instance of OpticalMedia.</param>
        /// <returns>The total storage capacity of the given data media.</returns>
        /// <exception cref="ArgumentNullException">If media is null.</exception>
        public static ulong GetTotalDataCapacity(this OpticalMedia media)
        {
            if (media == null)
            {
                throw new ArgumentNullException("media");
            }

            if (media.IsUnknown())
            {
                return 0;
            }

            // The blank-disc capacity is used regardless of how much of the disc is already
            // written.
            return Convert.ToUInt64(media.Capacity.blankDataDiscCapacity.Bytes);
        }

        /// <summary>
        /// Determines if a disc is unknown
        /// </summary>
        /// <param name="media">An instance of an OpticalMedia.</param>
        /// <returns>True if the disc is unknown, else false.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if media is null.</exception>
        public static bool IsUnknown(this OpticalMedia media)
        {
            if (media == null)
            {
                throw new ArgumentNullException("media");
            }

            // True for the missing, unknown and unsupported NG types only.
            return UnknownMediaType.Contains(media.CurrentMediaType);
        }

        /// <summary>
        /// Checks if the drive is accessible.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>True if the drive is accessible, else false.</returns>
        /// <exception cref="System.ArgumentNullException">If device is null.</exception>
        public static bool IsDriveAccessible(this OpticalDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            // Only DriveStatus_Accessible counts; every other status is treated as not accessible.
            return device.CurrentDriveStatus == DriveStatus.DriveStatus_Accessible;
        }

        /// <summary>
        /// Determines whether this device has a disc inserted.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>true if a disc is inserted, else false.</returns>
        /// <exception cref="System.ArgumentNullException">If device is null.</exception>
        public static bool IsDiscInserted(this OpticalDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            // An image recorder writes to a file, so it is always treated as holding a disc.
            if (device.IsImageRecorder)
            {
                return true;
            }

            // A null disc object and a Missing media type both mean no disc.
            if (device.CurrentDiscInDrive != null && device.CurrentDiscInDrive.CurrentMediaType != MediaType.MediaType_NG_Missing)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether device has a writable DVD inserted.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>true if a writable DVD is inserted, else false.</returns>
        /// <exception cref="System.ArgumentNullException">If device is null.</exception>
        public static bool IsWritableDVDInserted(this OpticalDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            // An image recorder passes every writable-type check, so it is reported as holding a
            // writable DVD, BD and CD at once.
            if (device.IsImageRecorder)
            {
                return true;
            }

            return device.CurrentDiscInDrive != null && WritableDVDMediaType.Contains(device.CurrentDiscInDrive.CurrentMediaType);
        }

        /// <summary>
        /// Determines whether device has a writable BluRay inserted.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>true if a writable BluRay is inserted, else false.</returns>
        /// <exception cref="System.ArgumentNullException">If device is null.</exception>
        public static bool IsWritableBluRayInserted(this OpticalDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            if (device.IsImageRecorder)
            {
                return true;
            }

            return device.CurrentDiscInDrive != null && WritableBluRayMediaType.Contains(device.CurrentDiscInDrive.CurrentMediaType);
        }

        /// <summary>
        /// Determines whether device has a writable CD inserted.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>true if a writable CD is inserted, else false.</returns>
        /// <exception cref="System.ArgumentNullException">If device is null.</exception>
        public static bool IsWritableCDInserted(this OpticalDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            if (device.IsImageRecorder)
            {
                return true;
            }

            return device.CurrentDiscInDrive != null && WritableCdMediaType.Contains(device.CurrentDiscInDrive.CurrentMediaType);
        }

        /// <summary>
        /// Determines whether the disc can be erased (is rewriteable media).
        /// </summary>
        /// <param name="device">The device with the disc.</param>
        /// <returns>True if the disc can be erased.</returns>
        public static bool IsErasableDisc(this OpticalDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            // There is no image recorder shortcut here, so an image recorder counts as erasable
            // only if its current disc has an RW type.
            return device.CurrentDiscInDrive != null && RWMediaType.Contains(device.CurrentDiscInDrive.CurrentMediaType);
        }

        /// <summary>
        /// Determines whether the disc is empty.
        /// </summary>
        /// <param name="device">The device with a disc.</param>
        /// <returns>True if the disc is empty.</returns>
        /// <exception cref="System.ArgumentNullException">If device is null.</exception>
        public static bool IsDiscEmpty(this OpticalDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            // An image recorder always counts as blank.
            if (device.IsImageRecorder)
            {
                return true;
            }

            // Only the blank session status counts as empty. Appendable or closed discs return
            // false.
            return device.CurrentDiscInDrive != null && device.CurrentDiscInDrive.SessionStatus == SessionStatus.MediaSessionStatus_Blank;
        }

        /// <summary>
        /// Determines if a DVD is inserted.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>True if a DVD is inserted, else false.</returns>
        public static bool IsDVDInserted(this OpticalDevice device)
        {
            // Unlike the other checks, a null device returns false instead of throwing. The same
            // holds for the BD and CD variants.
            if (device == null)
            {
                return false;
            }

            if (device.IsImageRecorder)
            {
                return true;
            }

            // Uses the read list, so pressed ROM discs also count as inserted DVDs.
            return device.CurrentDiscInDrive != null && DVDMediaType.Contains(device.CurrentDiscInDrive.CurrentMediaType);
        }

        /// <summary>
        /// Determines if a BluRay is inserted.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>True if a BluRay is inserted, else false.</returns>
        public static bool IsBluRayInserted(this OpticalDevice device)
        {
            if (device == null)
            {
                return false;
            }

            if (device.IsImageRecorder)
            {
                return true;
            }

            // BD_ROM and BD_Rewritable count here, though they are absent from the writable BD
            // list.
            return device.CurrentDiscInDrive != null && BluRayMediaType.Contains(device.CurrentDiscInDrive.CurrentMediaType);
        }

        /// <summary>
        /// Determines if a CD is inserted.
        /// </summary>
        /// <param name="device">An instance of OpticalDevice.</param>
        /// <returns>True if a CD is inserted, else false.</returns>
        public static bool IsCDInserted(this OpticalDevice device)
        {
            if (device == null)
            {
                return false;
            }

            if (device.IsImageRecorder)
            {
                return true;
            }

            return device.CurrentDiscInDrive != null && CDMediaType.Contains(device.CurrentDiscInDrive.CurrentMediaType);
        }
    }
}

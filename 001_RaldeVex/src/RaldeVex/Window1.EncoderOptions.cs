/*
 * Fills the encoder option drop-down lists of the main window with fixed choices, so the user can
 * only pick values that the BASS encoder classes accept. One method adds enum members from the
 * LAME, TwoLAME, MPC and OGG encoder classes, and plain numbers for bitrates, quality levels and
 * versions. Each list shows its entries in the order they are added, and each entry's text is its
 * ToString result. All the adds share one try block, so any exception stops the remaining lists
 * from being filled and is reported through MSGShow.
 */
using System;
using System.Media;
using System.Windows.Controls;
using System.Windows.Markup;

using System.Windows;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Fx;
using Un4seen.Bass.AddOn.Mix;
using Un4seen.Bass.AddOn.Tags;
using Un4seen.Bass.AddOn.Wma;
using Un4seen.BassAsio;
using Un4seen.BassWasapi;
using Un4seen.Bass.Misc;
using RaldeVex;
using System.ServiceProcess;
using System.Security.Principal;



namespace RaldeVex
{
    public partial class Window1
    {

        /// <summary>
        /// Adds to Items without clearing them first, so it should run once per window; a second
        /// call would list every choice twice.
        /// </summary>
        private void CreateEncoderItems()
        {
            // The lists are filled in sequence, so an exception part way through leaves the
            // earlier lists complete and every later one empty.
            try
            {
                // Enum members are added as boxed enum values, so code that reads SelectedItem can
                // cast straight back to the EncoderLAME enum type without parsing text.
                this.ENC_MP3__NO_ASM.Items.Add(EncoderLAME.LAMENOASM.LAMENOASM_NONE);
                this.ENC_MP3__NO_ASM.Items.Add(EncoderLAME.LAMENOASM.LAMENOASM_FORCED);
                this.ENC_MP3__NO_ASM.Items.Add(EncoderLAME.LAMENOASM.LAMENOASM_MMX);
                this.ENC_MP3__NO_ASM.Items.Add(EncoderLAME.LAMENOASM.LAMENOASM_SSE);

                // Bitrates are boxed ints, so a reader of SelectedItem must unbox to int. Unlike
                // the CBR list, this one starts at 0.
                this.ENC_MP3_ABR_BITRATE.Items.Add(0);
                this.ENC_MP3_ABR_BITRATE.Items.Add(16);
                this.ENC_MP3_ABR_BITRATE.Items.Add(32);
                this.ENC_MP3_ABR_BITRATE.Items.Add(64);
                this.ENC_MP3_ABR_BITRATE.Items.Add(96);
                this.ENC_MP3_ABR_BITRATE.Items.Add(128);
                this.ENC_MP3_ABR_BITRATE.Items.Add(196);
                this.ENC_MP3_ABR_BITRATE.Items.Add(256);
                this.ENC_MP3_ABR_BITRATE.Items.Add(320);

                // The four ATH choices are added as separate items, so the user picks exactly one
                // of them.
                this.ENC_MP3_ATH_CONTROL.Items.Add(EncoderLAME.LAMEATH.LAMEATH_DISABLE);
                this.ENC_MP3_ATH_CONTROL.Items.Add(EncoderLAME.LAMEATH.LAMEATH_NOFINALLIMIT);
                this.ENC_MP3_ATH_CONTROL.Items.Add(EncoderLAME.LAMEATH.LAMEATH_ALLOWDIRECTGAIN);
                this.ENC_MP3_ATH_CONTROL.Items.Add(EncoderLAME.LAMEATH.LAMEATH_ALLOWTWEAKLOWBITRATE);


                // The CBR list runs from 16 to 320 as ints, and its displayed text is each
                // number's ToString, for example "128".
                this.ENC_MP3_CBR_BITRATE.Items.Add(16);
                this.ENC_MP3_CBR_BITRATE.Items.Add(32);
                this.ENC_MP3_CBR_BITRATE.Items.Add(64);
                this.ENC_MP3_CBR_BITRATE.Items.Add(96);
                this.ENC_MP3_CBR_BITRATE.Items.Add(128);
                this.ENC_MP3_CBR_BITRATE.Items.Add(192);
                this.ENC_MP3_CBR_BITRATE.Items.Add(256);
                this.ENC_MP3_CBR_BITRATE.Items.Add(320);

                // Six channel modes are listed in order, so LAMEMode_Auto is the first item at
                // index 0.
                this.ENC_MP3_MODE.Items.Add(EncoderLAME.LAMEMode.LAMEMode_Auto);
                this.ENC_MP3_MODE.Items.Add(EncoderLAME.LAMEMode.LAMEMode_Fast);
                this.ENC_MP3_MODE.Items.Add(EncoderLAME.LAMEMode.LAMEMode_FastJStereo);
                this.ENC_MP3_MODE.Items.Add(EncoderLAME.LAMEMode.LAMEMode_JointStereo);
                this.ENC_MP3_MODE.Items.Add(EncoderLAME.LAMEMode.LAMEMode_Mono);
                this.ENC_MP3_MODE.Items.Add(EncoderLAME.LAMEMode.LAMEMode_Stereo);

                // The list is named ENC_MP3_REPLY_GAIN, but it holds EncoderLAME.LAMEReplayGain
                // values.
                this.ENC_MP3_REPLY_GAIN.Items.Add(EncoderLAME.LAMEReplayGain.LAMERG_NOGAIN);
                this.ENC_MP3_REPLY_GAIN.Items.Add(EncoderLAME.LAMEReplayGain.LAMERG_NOTSET);
                this.ENC_MP3_REPLY_GAIN.Items.Add(EncoderLAME.LAMEReplayGain.LAMERG_RADIO);
                this.ENC_MP3_REPLY_GAIN.Items.Add(EncoderLAME.LAMEReplayGain.LAMERG_AUDIOPHILE);


                // The VBR maximum list has seven ints from 16 to 320, with no 96 entry between 64
                // and 128.
                this.ENC_MP3_VBR_MAX_BITRATE.Items.Add(16);
                this.ENC_MP3_VBR_MAX_BITRATE.Items.Add(32);
                this.ENC_MP3_VBR_MAX_BITRATE.Items.Add(64);
                this.ENC_MP3_VBR_MAX_BITRATE.Items.Add(128);
                this.ENC_MP3_VBR_MAX_BITRATE.Items.Add(192);
                this.ENC_MP3_VBR_MAX_BITRATE.Items.Add(256);
                this.ENC_MP3_VBR_MAX_BITRATE.Items.Add(320);

                // The ten VBR quality steps are added in order from VBRQ_0 to VBRQ_9, so each
                // item's index matches the digit in its name, for example index 3 is VBRQ_3.
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_0);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_1);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_2);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_3);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_4);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_5);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_6);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_7);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_8);
                this.ENC_MP3_VBR_VBRQUALITY.Items.Add(EncoderLAME.LAMEVBRQuality.LAMEVBRQuality_VBRQ_9);

                // Named quality presets come first and numbered levels follow, so list position
                // does not follow the numeric suffix. LAMEQuality_2 is the fourth item, at index
                // 3.
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_GoodQuality);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_NearlyBestQuality);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_BestQuality);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_2);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_3);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_4);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_5);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_6);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_7);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_8);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_9);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_Fast);
                this.ENC_MP3_CBR_Quality.Items.Add(EncoderLAME.LAMEQuality.LAMEQuality_Standard);

                // The MP2 lists take their values from EncoderTwoLAME enums; this one offers three
                // de-emphasis modes.
                this.ENC_MP2_DEEMPHASIS.Items.Add(EncoderTwoLAME.TWODeEmphMode.TWODeEmphNone);
                this.ENC_MP2_DEEMPHASIS.Items.Add(EncoderTwoLAME.TWODeEmphMode.TWODeEmph_50_15);
                this.ENC_MP2_DEEMPHASIS.Items.Add(EncoderTwoLAME.TWODeEmphMode.TWODeEmph_CITT);

                // Five MP2 channel modes, including a dual-channel entry that the MP3 mode list
                // does not have.
                this.ENC_MP2_MODE.Items.Add(EncoderTwoLAME.TWOMode.TWOMode_Auto);
                this.ENC_MP2_MODE.Items.Add(EncoderTwoLAME.TWOMode.TWOMode_Dual);
                this.ENC_MP2_MODE.Items.Add(EncoderTwoLAME.TWOMode.TWOMode_JointStereo);
                this.ENC_MP2_MODE.Items.Add(EncoderTwoLAME.TWOMode.TWOMode_Mono);
                this.ENC_MP2_MODE.Items.Add(EncoderTwoLAME.TWOMode.TWOMode_Stereo);

                // Seven psychoacoustic model choices are listed, with TWOPsycModel_None first.
                this.ENC_MP2_PsycModel.Items.Add(EncoderTwoLAME.TWOPsycModel.TWOPsycModel_None);
                this.ENC_MP2_PsycModel.Items.Add(EncoderTwoLAME.TWOPsycModel.TWOPsycModel_0);
                this.ENC_MP2_PsycModel.Items.Add(EncoderTwoLAME.TWOPsycModel.TWOPsycModel_1);
                this.ENC_MP2_PsycModel.Items.Add(EncoderTwoLAME.TWOPsycModel.TWOPsycModel_2);
                this.ENC_MP2_PsycModel.Items.Add(EncoderTwoLAME.TWOPsycModel.TWOPsycModel_BestSound);
                this.ENC_MP2_PsycModel.Items.Add(EncoderTwoLAME.TWOPsycModel.TWOPsycModel_PsyAH);
                this.ENC_MP2_PsycModel.Items.Add(EncoderTwoLAME.TWOPsycModel.TWOPsycModel_PsyNS);



                // MPC presets are added from Insane down to TelePhone, in the order of the shown
                // names.
                this.ENC_MPC_PRESET.Items.Add(EncoderMPC.MPCPreset.MPCPreset_Insane);
                this.ENC_MPC_PRESET.Items.Add(EncoderMPC.MPCPreset.MPCPreset_Extreme);
                this.ENC_MPC_PRESET.Items.Add(EncoderMPC.MPCPreset.MPCPreset_Standard);
                this.ENC_MPC_PRESET.Items.Add(EncoderMPC.MPCPreset.MPCPreset_Medium);
                this.ENC_MPC_PRESET.Items.Add(EncoderMPC.MPCPreset.MPCPreset_Phone);
                this.ENC_MPC_PRESET.Items.Add(EncoderMPC.MPCPreset.MPCPreset_Radio);
                this.ENC_MPC_PRESET.Items.Add(EncoderMPC.MPCPreset.MPCPreset_TelePhone);

                // Values are doubles here, not ints, so SelectedItem must be unboxed as double.
                // Unboxing a boxed 0.5 as int throws an InvalidCastException. The list has eleven
                // steps from 0.0 to 1.0.
                this.ENC_NEROAAC_QUALITY.Items.Add(0.0);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.1);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.2);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.3);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.4);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.5);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.6);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.7);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.8);
                this.ENC_NEROAAC_QUALITY.Items.Add(0.9);
                this.ENC_NEROAAC_QUALITY.Items.Add(1.0);

                // The three OGG converter choices are OGGConverter_NONE, OGGConverter_BASS and
                // OGGConverter_STANDARD.
                this.ENC_OGG_CONVERTER.Items.Add(EncoderOGG.OGGConverter.OGGConverter_NONE);
                this.ENC_OGG_CONVERTER.Items.Add(EncoderOGG.OGGConverter.OGGConverter_BASS);
                this.ENC_OGG_CONVERTER.Items.Add(EncoderOGG.OGGConverter.OGGConverter_STANDARD);

                // OGG quality runs from -2 to 10 as ints, which gives thirteen items; the value 0
                // sits at index 2.
                this.ENC_OGG_QUALITY.Items.Add(-2);
                this.ENC_OGG_QUALITY.Items.Add(-1);
                this.ENC_OGG_QUALITY.Items.Add(0);
                this.ENC_OGG_QUALITY.Items.Add(1);
                this.ENC_OGG_QUALITY.Items.Add(2);
                this.ENC_OGG_QUALITY.Items.Add(3);
                this.ENC_OGG_QUALITY.Items.Add(4);
                this.ENC_OGG_QUALITY.Items.Add(5);
                this.ENC_OGG_QUALITY.Items.Add(6);
                this.ENC_OGG_QUALITY.Items.Add(7);
                this.ENC_OGG_QUALITY.Items.Add(8);
                this.ENC_OGG_QUALITY.Items.Add(9);
                this.ENC_OGG_QUALITY.Items.Add(10);

                // WMA VBR quality has five int steps: 10, 25, 50, 75 and 100.
                this.ENC_WMA_VBR_QUALITY.Items.Add(10);
                this.ENC_WMA_VBR_QUALITY.Items.Add(25);
                this.ENC_WMA_VBR_QUALITY.Items.Add(50);
                this.ENC_WMA_VBR_QUALITY.Items.Add(75);
                this.ENC_WMA_VBR_QUALITY.Items.Add(100);

                // Only MPEG versions 2 and 4 are offered, as ints, which keeps the selection to
                // these two values.
                this.ENC_FAAC_MPEG_VERSION.Items.Add(2);
                this.ENC_FAAC_MPEG_VERSION.Items.Add(4);
            }
            catch (Exception ex)
            {
                // The exception message is appended to a fixed prefix and shown to the user. The
                // method then returns normally, so the caller cannot tell that some lists may be
                // left empty.
                MSGShow("Can not Create Encoders Item :" + ex.Message);
            }

        }
    }
}

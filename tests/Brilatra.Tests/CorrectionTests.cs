/*
 * Checks the vent, occlusion and output-limit corrections against small hand-made tables put into
 * AppSession. The constructor fills the shared caches and clears the accessory options. xUnit
 * builds a new instance per test, so every test starts from that state. Tests that need a model or
 * options set them first and then compare single values.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.Entity;
using Brilatra.Core.HeacadEntity;
using Brilatra.Core.SolraraEntity;
using Brilatra.Core.Utils;
using LibIAP.IAP.CustomizedInfo;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Brilatra.Tests
{
    public class CorrectionTests
    {
        /// <summary>
        /// Takes an even count of numbers as frequency/value pairs: Curve(500, 120, 1000, 130)
        /// gives two points.
        /// </summary>
        private static List<FreqValue> Curve(params int[] freqAndValue)
        {
            var curve = new List<FreqValue>();
            for (int i = 0; i < freqAndValue.Length; i += 2)
            {
                curve.Add(new FreqValue { freq = freqAndValue[i], value = freqAndValue[i + 1] });
            }
            return curve;
        }

        public CorrectionTests()
        {
            AppSession.VentEffectFixeCacheList = new List<VentEffectFix>
            {
                new VentEffectFix { AidType = "100", Name = "0.0mm", FixValues = Curve(500, -1) },
                new VentEffectFix { AidType = "100", Name = "开放", FixValues = Curve(500, -6) },
                new VentEffectFix { AidType = "100", Name = "2.0mm (long)", FixValues = Curve(500, -3) },
            };
            // Four occlusion entries with EnumValue 0 to 3, one per OcclusionControlEnum member in
            // declaration order.
            AppSession.OcclusionFixeCacheList = Enumerable.Range(0, 4).Select(i => new OcclusionFixs { EnumValue = i }).ToList();
            AppSession.RightAccessoryOptions = null;
            AppSession.LeftAccessoryOptions = null;
        }

        [Fact]
        public void Vent_correction_is_found_by_aid_type_and_vent_name()
        {
            AppSession.RightAccessoryOptions = new DiagnosisAccessoryOptionsDto { AidType = "100", VentType = "Closed" };
            AppSession.LeftAccessoryOptions = new DiagnosisAccessoryOptionsDto { AidType = "100", VentType = "opened" };

            // "Closed" maps to the 0.0mm entry and "opened" to the -6 entry. The side name is
            // matched regardless of case.
            Assert.Equal("0.0mm", VentEffectFixUtil.GetVentEffectFix("RIGHT").Name);
            Assert.Equal("开放", VentEffectFixUtil.GetVentEffectFix("left").Name);
            // The two-argument form finds "2.0mm (long)" from "2.0mm" for aid type 100, and
            // nothing for aid type 300.
            Assert.Equal("2.0mm (long)", VentEffectFixUtil.GetVentEffectFix("100", "2.0mm").Name);
            Assert.Null(VentEffectFixUtil.GetVentEffectFix("300", "2.0mm"));
        }

        [Fact]
        public void Vent_correction_is_null_without_side_options_or_cache()
        {
            AppSession.RightAccessoryOptions = new DiagnosisAccessoryOptionsDto { AidType = "100" };

            // Right has no vent type and left has no options, so both give null, as does the
            // unknown side "both".
            Assert.Null(VentEffectFixUtil.GetVentEffectFix("right"));
            Assert.Null(VentEffectFixUtil.GetVentEffectFix("left"));
            Assert.Null(VentEffectFixUtil.GetVentEffectFix("both"));

            AppSession.VentEffectFixeCacheList = new List<VentEffectFix>();
            AppSession.RightAccessoryOptions = new DiagnosisAccessoryOptionsDto { AidType = "100", VentType = "closed" };
            Assert.Null(VentEffectFixUtil.GetVentEffectFix("right"));
        }

        [Fact]
        public void Occlusion_correction_prefers_the_stored_adjustment()
        {
            AppSession.DiagnosisInfo = new DiagnosisInfo
            {
                RightGlobalParameter = "{\"OcclusionAdj\":0}",
                LeftGlobalParameter = "{\"OcclusionAdj\":1}",
            };

            // Right stores 0 and gets the passed level 2, while left stores 1 and gets 1 in place
            // of 2. A level with no entry, 7, gives null.
            Assert.Equal(2, OcclusionFixUtil.GetOcclusionFix("Right", 2, 0).EnumValue);
            Assert.Equal(1, OcclusionFixUtil.GetOcclusionFix("left", 2, 0).EnumValue);
            Assert.Null(OcclusionFixUtil.GetOcclusionFix("right", 7, 0));
            AppSession.DiagnosisInfo.LeftGlobalParameter = null;
            // Without a stored global parameter, the left side gets no entry at all.
            Assert.Null(OcclusionFixUtil.GetOcclusionFix("left", 2, 0));
        }

        [Fact]
        public void Occlusion_levels_map_to_their_entries()
        {
            // A level outside 0 to 3, here 9, falls back to entry 0. OcclusionControlEnum.Hard,
            // the third member, maps to entry 2.
            Assert.Equal(0, OcclusionFixUtil.GetOcclusionFixByEnumValue(9).EnumValue);
            Assert.Equal(3, OcclusionFixUtil.GetOcclusionFixByEnumValue(3).EnumValue);
            Assert.Equal(2, OcclusionFixUtil.GetByOcclusionControl(OcclusionControlEnum.Hard).EnumValue);
            Assert.Equal(OcclusionControlEnum.Mitigated, OcclusionFixUtil.GetOcclusionControlEnum(3));
            Assert.Equal(OcclusionControlEnum.Natural, OcclusionFixUtil.GetOcclusionControlEnum(-1));

            AppSession.OcclusionFixeCacheList = null;
            Assert.Null(OcclusionFixUtil.GetOcclusionFixByEnumValue(1));
        }

        [Fact]
        public void Output_limit_adds_20_dB_capped_at_145_after_the_users_adjustment()
        {
            AppSession.RightHAModel = new HAModel { MPO = Curve(500, 120, 1000, 130, 2000, 150), FOG = Curve(500, 40) };
            AppSession.LeftHAModel = new HAModel { MPO = Curve(500, 100), FOG = Curve(500, 30) };
            var adjustment = new AdjustableMPO { MPO = Curve(500, 3, 1000, -10) };

            var right = HAMPOUtil.GetHAMPO("Right", adjustment);
            // Model MPO plus the adjustment plus 20, capped at 145: 120+3+20=143, 130-10+20=140,
            // and 150+0+20=170 capped to 145.
            Assert.Equal(new[] { 143, 140, 145 }, right.MPO.Select(x => x.value));
            // The model's own curve must stay unchanged after the result is computed.
            Assert.Equal(120, AppSession.RightHAModel.MPO[0].value);

            Assert.Equal(new[] { 120 }, HAMPOUtil.GetHAMPO("left", null).MPO.Select(x => x.value));
            Assert.Equal(40, HAMPOUtil.GetHAFOG("right").FOG[0].value);
            // Any side name other than right reads the left model, so "other" gives 30.
            Assert.Equal(30, HAMPOUtil.GetHAFOG("other").FOG[0].value);

            AppSession.RightAccessoryOptions = new DiagnosisAccessoryOptionsDto { AidType = "100", VentType = "opened" };
            // An opened vent adds its correction: 120+20=140, then -6 at 500 Hz gives 134.
            Assert.Equal(134, HAMPOUtil.GetHAMPO("right", null).MPO[0].value);

            AppSession.RightHAModel = null;
            // With no model for the side, both the limit and the gain are null.
            Assert.Null(HAMPOUtil.GetHAMPO("right", adjustment));
            Assert.Null(HAMPOUtil.GetHAFOG("right"));
        }
    }
}

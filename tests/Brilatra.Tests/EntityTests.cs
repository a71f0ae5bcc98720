/*
 * Checks the customer, diagnosis and hearing-level entities: how text properties depend on the
 * static session language, how age and birthday follow each other, and how cloning and raw
 * audiogram arrays behave. Each test that depends on the language sets AppSession.Language first,
 * because that value is shared by every test in the process.
 */
using Brilatra.Core.Entity;
using Brilatra.Core.Utils;
using System;
using Xunit;

namespace Brilatra.Tests
{
    public class EntityTests
    {
        [Theory]
        [InlineData("zh-CN", "男", "女")]
        [InlineData("en-US", "Male", "Female")]
        [InlineData("th-TH", "ชาย", "ผู้หญิง")]
        public void Sex_is_labelled_in_the_session_language(string language, string male, string female)
        {
            // Both entity types read this static value each time a label is read, so it must be
            // set before the objects are inspected.
            AppSession.Language = language;

            // The DTO maps the stored codes "1" and "0" to the localized male and female words.
            // CustomerInfo accepts "Male" and "F" as the raw values for the same two labels.
            Assert.Equal(male, new CustomerInfoDto { Sex = "1" }.Sex);
            Assert.Equal(female, new CustomerInfoDto { Sex = "0" }.Sex);
            Assert.Equal(male, new CustomerInfo { Sex = "Male" }.SexDesc);
            Assert.Equal(female, new CustomerInfo { Sex = "F" }.SexDesc);
        }

        [Fact]
        public void Sex_is_blank_when_unset_and_raw_in_another_language()
        {
            // French has no labels, which shows the fallback: an unset value gives an empty
            // string, and a set value is returned unchanged.
            AppSession.Language = "fr-FR";

            Assert.Equal("", new CustomerInfoDto().Sex);
            Assert.Equal("男", new CustomerInfoDto { Sex = "男" }.Sex);
            Assert.Equal("", new CustomerInfo().SexDesc);
            Assert.Equal("F", new CustomerInfo { Sex = "F" }.SexDesc);
        }

        [Fact]
        public void Age_and_birthday_follow_each_other()
        {
            var customer = new CustomerInfoDto();
            // A new DTO has no birthday, so Age reads as an empty string rather than "0".
            Assert.Equal("", customer.Age);

            customer.Age = "30";
            // Setting Age stores a birthday of 15 June in the year that is Age years before today.
            // Reading Age back computes 30 again from that date.
            Assert.Equal(new DateTime(DateTime.Today.Year - 30, 6, 15), customer.Birthday);
            Assert.Equal("30", customer.Age);

            // Text that does not parse as a number leaves the stored birthday, and therefore the
            // age, unchanged.
            customer.Age = "thirty";
            Assert.Equal("30", customer.Age);

            customer.Birthday = null;
            // A null birthday reads back as today, so the derived age is "0".
            Assert.Equal(DateTime.Today, customer.Birthday);
            Assert.Equal("0", customer.Age);

            // BirthdayStr formats the date as year-month-day with zero-padded parts.
            Assert.Equal("1990-02-03", new CustomerInfo { Birthday = new DateTime(1990, 2, 3) }.BirthdayStr);
        }

        [Fact]
        public void Diagnosis_status_gives_text_colour_and_icon()
        {
            var finished = new DiagnosisInfo { Status = 1 };
            var open = new DiagnosisInfo { Status = 2 };

            // Status 1 selects the finished text, a hex blue colour and a calendar-check icon.
            // Status 2 selects the initial-fitting text, Gray and an outline icon.
            Assert.Equal(("Finished", "#2962ff", "CalendarCheck"), (finished.StatusDesc, finished.StatusColor, finished.PackIconKind));
            Assert.Equal(("Initial fitting", "Gray", "CalendarTextOutline"), (open.StatusDesc, open.StatusColor, open.PackIconKind));
        }

        [Fact]
        public void Diagnosis_clone_is_a_separate_copy()
        {
            var original = new DiagnosisInfo { FittingNumber = "F-1", Status = 1, RightModelID = 7, Locale = "en-US", CreateDate = new DateTime(2024, 5, 6, 7, 8, 9) };

            // Clone must produce a new object, so changing the copy's FittingNumber cannot change
            // the original.
            var copy = original.Clone();
            copy.FittingNumber = "F-2";

            Assert.NotSame(original, copy);
            Assert.Equal("F-1", original.FittingNumber);
            // CreateDateDesc renders the creation time with seconds, as "yyyy-MM-dd HH:mm:ss".
            Assert.Equal((1, 7, "en-US", "2024-05-06 07:08:09"), (copy.Status, copy.RightModelID, copy.Locale, copy.CreateDateDesc));
        }

        [Fact]
        public void HLData_reads_the_unmeasured_marker_as_zero()
        {
            // Eleven values map in order onto the F125 through F8000 fields. The second and
            // eleventh values are -100, and both read back as 0.
            var data = new HLData("R", new[] { 10, -100, 20, 25, 30, 35, 40, 45, 50, 55, -100 });
            Assert.Equal((10, 0, 20, 55, 0), (data.F125, data.F250, data.F500, data.F6000, data.F8000));

            var wrongLength = new HLData("L", new[] { 10, 20 });
            // An array that is not eleven long keeps the name, but every frequency field stays 0.
            Assert.Equal(("L", 0, 0), (wrongLength.Name, wrongLength.F125, wrongLength.F250));
        }
    }
}

/*
 * Checks the undo stack and the records it holds. SequentialList keeps a cursor: Undo returns the
 * step at the cursor and moves back, and Redo moves forward and returns that step. NodeInfo fills
 * only the payload that matches its node type, and OperationRecord.Clone copies its EQ list.
 */
using Brilatra.Core.Enums;
using Brilatra.Core.Models;
using Brilatra.Core.Utils;
using System.Collections.Generic;
using Xunit;

namespace Brilatra.Tests
{
    public class UndoTests
    {
        [Fact]
        public void SequentialList_undoes_and_redoes_in_order()
        {
            var list = new SequentialList<string>();
            list.Add("a");
            list.Add("b");
            list.Add("c");

            // With a, b and c the cursor sits on c: Undo gives c and then b. Redo then gives b and
            // c again, and a further Redo gives null.
            Assert.Equal("c", list.Undo());
            Assert.Equal("b", list.Undo());
            Assert.Equal("b", list.Redo());
            Assert.Equal("c", list.Redo());
            Assert.Null(list.Redo());

            list.Undo();
            list.Undo();
            Assert.Equal("a", list.Undo());
            // Past the first step there is nothing left to undo, so null is returned.
            Assert.Null(list.Undo());

            // A step recorded after an undo drops the undone steps.
            Assert.Equal("a", list.Redo());
            // Adding while the cursor is on a discards b and c, so the list becomes a, d.
            list.Add("d");
            Assert.Equal("d", list.Undo());
            Assert.Equal("a", list.Undo());

            list.Clear();
            // Clear also resets the cursor, so Undo has nothing to return.
            Assert.Null(list.Undo());
        }

        [Fact]
        public void NodeInfo_fills_the_payload_of_its_type()
        {
            Assert.Equal(2.5, new NodeInfo(NodeTypeEnum.GainControl, "g", 1, 2.5).GainInfo.ChangedValue);
            Assert.Equal(2.5, new NodeInfo(NodeTypeEnum.AdjustableMOP, "m", 1, 2.5).AdjustableMPOInfo.ChangedValue);
            // EQ and NoiseLevel hold whole numbers: -2.7 becomes -2 and 3.9 becomes 3, both
            // truncated toward zero.
            Assert.Equal(-2, new NodeInfo(NodeTypeEnum.FrequencyDetail, "eq", 0, -2.7).EQInfo.ChangedValue);
            Assert.Equal(3, new NodeInfo(NodeTypeEnum.NoiseLevel, "n", 0, 3.9).AdvinceSetting.ChangedValue);
            // The other node types each get their own payload object carrying the changed value.
            Assert.Equal(4, new NodeInfo(NodeTypeEnum.WideBandGain, "w", 0, 4).WideBandGainInfo.ChangedValue);
            Assert.Equal(1, new NodeInfo(NodeTypeEnum.OcclusionFix, "o", 0, 1).OcclusionFixInfo.ChangedValue);

            var target = new NodeInfo(NodeTypeEnum.TargetCurve, "old", "new");
            Assert.Equal(("old", "new"), (target.OldProgramDatas, target.NewProgramDatas));
            // The two-string constructor fills the program data only for TargetCurve. Other types
            // leave it null.
            Assert.Null(new NodeInfo(NodeTypeEnum.GainControl, "old", "new").OldProgramDatas);
            var none = new NodeInfo(NodeTypeEnum.TargetCurve, "t", 1, 2);
            // The numeric constructor given a TargetCurve type fills none of the numeric payloads.
            Assert.True(none.GainInfo == null && none.EQInfo == null && none.AdvinceSetting == null);
        }

        [Fact]
        public void OperationRecord_clone_is_a_deep_copy()
        {
            var record = new OperationRecord { CbbIndex = 2, Voice = 5, Feedback = true, EQ = new List<int> { 1, 2, 3 } };

            var copy = record.Clone();
            copy.EQ[0] = 9;

            // The copy gets its own list, so writing to copy.EQ leaves the original unchanged.
            Assert.NotSame(record.EQ, copy.EQ);
            Assert.Equal(new List<int> { 1, 2, 3 }, record.EQ);
            Assert.Equal((2, 5, true), (copy.CbbIndex, copy.Voice, copy.Feedback));
        }
    }
}

/*
 * List item for a program slot, holding a number and a ProgramTypeEnum; each raises a change
 * notification when set.
 */
using Brilatra.Core.Enums;
using Prism.Mvvm;
using System;


namespace Brilatra.Core.Models
{
    public class ProgramListBoxItemModel: BindableBase, ICloneable
    {
        private int _no;
        private ProgramTypeEnum _programType;

        /// <summary>
        /// 场景序号
        /// </summary>
        public int No
        {
            get => _no;
            set
            {
                _no = value;
                RaisePropertyChanged(nameof(No));
            }
        }

        /// <summary>
        /// 场景类型
        /// </summary>
        public ProgramTypeEnum ProgramType
        {
            get => _programType;
            set
            {
                _programType = value;
                RaisePropertyChanged(nameof(ProgramType));
            }
        }

        /// <summary>
        /// Builds a new item with the same No and ProgramType, and the copy has no PropertyChanged
        /// subscribers. The result is typed as object to fit ICloneable, so callers cast it back.
        /// </summary>
        public object Clone()
        {
            return new ProgramListBoxItemModel
            {
                No = No,
                ProgramType = ProgramType
            };
        }
    }
}

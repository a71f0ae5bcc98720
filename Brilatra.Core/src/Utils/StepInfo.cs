/*
 * Defines the records of one calibration step. A StepInfo names the program, tab and step type and
 * collects NodeInfo entries, each describing one changed setting. A NodeInfo constructor looks at
 * the node type and fills at most one detail object: either the old and new program data strings,
 * or one of the classes holding a name with its value before and after the change. Every other
 * detail property stays null. Each detail class stamps Time with the local clock when it is built.
 */
using Brilatra.Core.Dto;
using Brilatra.Core.Entity;
using Brilatra.Core.Enums;
using System;
using System.Collections.Generic;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// 程序步骤
    /// 一校准操作就是一步骤
    /// 一个步骤中校准数据diff有可能横跨多个菜单导航
    /// 不同的程序对应不同的撤销栈
    /// </summary>
    public class StepInfo
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public StepTypeEnum StepType { get; set; }

        /// <summary>
        /// Delta数据
        /// </summary>
        public int Delta { get; set; }

        /// <summary>
        /// ProgramIndex and TabSelectedIndex are stored as given; nothing here checks them against
        /// the tab ranges listed below.
        /// </summary>
        public int ProgramIndex { get; set; }
        /// <summary>
        /// 调试选项卡索引
        /// [EyeGlasses=0/General=0-9/Acase=9999,Professional=0-1/AssistantListeningDevice=0-10/TV_Device=0-4/CIS=0-4]
        /// </summary>
        public int TabSelectedIndex { get; set; }

        /// <summary>
        /// 节点列表
        /// </summary>
        public List<NodeInfo> NodeList { get; set; }

        public string Description { get; set; }
        /// <summary>
        /// Both constructors create NodeList, so Add works on any new StepInfo unless NodeList was
        /// later set to null.
        /// </summary>
        public void Add(NodeInfo node)
        {
            NodeList.Add(node);

        }
        /// <summary>
        /// True only when no node has been added, or when NodeList was replaced by an empty list.
        /// </summary>
        public bool IsEmpty()
        {
            if (NodeList.Count == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Full constructor: every property is set, and NodeList starts as a new empty list.
        /// </summary>
        public StepInfo(int programIndex, int tabSelectedIndex, StepTypeEnum stepType, int delta, string description)
        {
            ProgramIndex = programIndex;

            TabSelectedIndex = tabSelectedIndex;

            StepType = stepType;

            Delta = delta;

            NodeList = new List<NodeInfo>();

            Description = description;
        }

        /// <summary>
        /// Same as the other constructor but without a delta, so Delta keeps its default of 0.
        /// </summary>
        public StepInfo(int programIndex, int tabSelectedIndex, StepTypeEnum stepType, string description)
        {
            ProgramIndex = programIndex;

            TabSelectedIndex = tabSelectedIndex;

            StepType = stepType;

            NodeList = new List<NodeInfo>();

            Description = description;
        }
    }

    /// <summary>
    /// 节点
    /// </summary>
    public class NodeInfo
    {
        /// <summary>
        /// 节点类型
        /// </summary>
        public NodeTypeEnum NodeType { get; set; }

        /// <summary>
        /// 增益
        /// </summary>
        public GainInfo GainInfo { get; set; }

        /// <summary>
        /// 调平台
        /// </summary>
        public AdjustableMPOInfo AdjustableMPOInfo { get; set; }

        /// <summary>
        /// 目标原始数据
        /// </summary>

        public string OldProgramDatas { get; set; }
        /// <summary>
        /// 目标新数据
        /// </summary>
        public string NewProgramDatas { get; set; }

        /// <summary>
        /// 频率细调
        /// </summary>
        public EQInfo EQInfo { get; set; }

        /// <summary>
        /// 反馈控制量(高级设置)
        /// </summary>
        public AdvinceSetting AdvinceSetting { get; set; }

        /// <summary>
        /// 宽带增益
        /// </summary>
        public WideBandGainInfo WideBandGainInfo { get; set; }

        /// <summary>
        /// 低频堵
        /// </summary>
        public OcclusionFixInfo OcclusionFixInfo { get; set; }

        /// <summary>
        /// Only TargetCurve nodes keep the two data strings. For any other type both strings are
        /// ignored and the node carries nothing but its NodeType.
        /// </summary>
        public NodeInfo(NodeTypeEnum nodeType, string oldProgramDatas, string newProgramDatas)
        {
            NodeType = nodeType;
            if (nodeType.Equals(NodeTypeEnum.TargetCurve))
            {
                OldProgramDatas = oldProgramDatas;
                NewProgramDatas = newProgramDatas;
            }
        }

        /// <summary>
        /// Routes a numeric change by node type into one detail object. GainControl and
        /// AdjustableMOP keep the doubles as given. The other mapped types cast to int, which
        /// truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2. A type named in no branch,
        /// such as TargetCurve, yields a node with no detail at all.
        /// </summary>
        public NodeInfo(NodeTypeEnum nodeType, string name, double initValue, double changedValue)
        {
            NodeType = nodeType;
            if (nodeType.Equals(NodeTypeEnum.GainControl))
            {
                GainInfo = new GainInfo(name, initValue, changedValue);
            }
            else if (nodeType.Equals(NodeTypeEnum.AdjustableMOP))
            {
                AdjustableMPOInfo = new AdjustableMPOInfo(name, initValue, changedValue);
            }
            else if (nodeType.Equals(NodeTypeEnum.FrequencyDetail))
            {
                EQInfo = new EQInfo(name, (int)initValue, (int)changedValue);
            }
            else if (nodeType.Equals(NodeTypeEnum.VolumeSetting)
                || nodeType.Equals(NodeTypeEnum.VolumeButton)
                || nodeType.Equals(NodeTypeEnum.FeedbackControl)
                || nodeType.Equals(NodeTypeEnum.NoiseReduction)
                || nodeType.Equals(NodeTypeEnum.NoiseLevel)
                )
            {
                // Five different node types share the AdvinceSetting record, so afterwards only
                // NodeType tells them apart.
                AdvinceSetting = new AdvinceSetting(name, (int)initValue, (int)changedValue);
            }
            else if (nodeType.Equals(NodeTypeEnum.WideBandGain))
            {
                WideBandGainInfo = new WideBandGainInfo(name, (int)initValue, (int)changedValue);
            }
            else if (nodeType.Equals(NodeTypeEnum.OcclusionFix))
            {
                OcclusionFixInfo = new OcclusionFixInfo(name, (int)initValue, (int)changedValue);
            }
        }
    }

    /// <summary>
    /// 增益
    /// </summary>
    public class GainInfo
    {
        /// <summary>
        /// 名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 初始值
        /// </summary>
        public double InitValue { get; set; }
        /// <summary>
        /// 改变后的值
        /// </summary>
        public double ChangedValue { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Time comes from the local clock at construction; every detail class below sets it the
        /// same way.
        /// </summary>
        public GainInfo(string name, double initValue, double changedValue)
        {
            Name = name;
            InitValue = initValue;
            ChangedValue = changedValue;
            Time = DateTime.Now;
        }
    }

    /// <summary>
    /// 调平台
    /// </summary>
    public class AdjustableMPOInfo
    {
        /// <summary>
        /// 名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 初始值
        /// </summary>
        public double InitValue { get; set; }
        /// <summary>
        /// 改变后的值
        /// </summary>
        public double ChangedValue { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Time { get; set; }
        /// <summary>
        /// Like GainInfo it keeps double values, unlike the integer-based records that follow.
        /// </summary>
        public AdjustableMPOInfo(string name, double initValue, double changedValue)
        {
            Name = name;
            InitValue = initValue;
            ChangedValue = changedValue;
            Time = DateTime.Now;
        }
    }
    /// <summary>
    /// 频率细调
    /// </summary>
    public class EQInfo
    {
        /// <summary>
        /// 名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 初始值
        /// </summary>
        public int InitValue { get; set; }
        /// <summary>
        /// 改变后的值
        /// </summary>
        public int ChangedValue { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Integer values only; NodeInfo truncates doubles before calling this.
        /// </summary>
        public EQInfo(string name, int initValue, int changedValue)
        {
            Name = name;
            InitValue = initValue;
            ChangedValue = changedValue;
            Time = DateTime.Now;
        }
    }
    /// <summary>
    /// 反馈控制量(高级设置)
    /// </summary>
    public class AdvinceSetting
    {
        /// <summary>
        /// 名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 初始值
        /// </summary>
        public int InitValue { get; set; }
        /// <summary>
        /// 改变后的值
        /// </summary>
        public int ChangedValue { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Holds the value of one named setting before and after a change, both as integers.
        /// </summary>
        public AdvinceSetting(string name, int initValue, int changedValue)
        {
            Name = name;
            InitValue = initValue;
            ChangedValue = changedValue;
            Time = DateTime.Now;
        }
    }
    /// <summary>
    /// 宽带增益信息
    /// </summary>
    public class WideBandGainInfo
    {
        /// <summary>
        /// 名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 初始值
        /// </summary>
        public int InitValue { get; set; }
        /// <summary>
        /// 改变后的值
        /// </summary>
        public int ChangedValue { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Same integer before-and-after layout as AdvinceSetting, used only for WideBandGain
        /// nodes.
        /// </summary>
        public WideBandGainInfo(string name, int initValue, int changedValue)
        {
            Name = name;
            InitValue = initValue;
            ChangedValue = changedValue;
            Time = DateTime.Now;
        }
    }
    /// <summary>
    /// 低频堵
    /// </summary>
    public class OcclusionFixInfo
    {
        /// <summary>
        /// 名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 初始值
        /// </summary>
        public int InitValue { get; set; }
        /// <summary>
        /// 改变后的值
        /// </summary>
        public int ChangedValue { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Same integer before-and-after layout, used only for OcclusionFix nodes.
        /// </summary>
        public OcclusionFixInfo(string name, int initValue, int changedValue)
        {
            Name = name;
            InitValue = initValue;
            ChangedValue = changedValue;
            Time = DateTime.Now;
        }
    }
}

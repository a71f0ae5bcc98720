/*
 * Data holders for a line made of points and numbered segments with a config object.
 * LineInfoSegment keeps its start and end points, an index, a length and a defined flag. The
 * constructor sets only start, end and index, leaving Length at 0 and Defined false.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Brilatra.Core.Utils
{
    public class LineInfo
    {
        public List<Point> Points { get; set; }
        public List<LineInfoSegment> Segments { get; set; }

        public LineConfig Config { get; set; }

        public void GetSegment()
        {

        }
    }

    public class LineConfig
    {
    }

    public class LineInfoSegment
    {
        public LineInfoSegment() { }
        public LineInfoSegment(Point start, Point end, int index)
        {
            this.Start = start;
            this.End = end;
            this.Index = index;
        }
        public Point Start { get; set; }
        public Point End { get; set; }
        /// <summary>
        /// 线段长度
        /// </summary>
        public double Length { get; set; }

        public int Index { get; set; }  
        /// <summary>
        /// 是否已经定义点
        /// </summary>
        public bool Defined { get; set; }

    }

    public class LineInfoSegmentConfig
    {
    }
}

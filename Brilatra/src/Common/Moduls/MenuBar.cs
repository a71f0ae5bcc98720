/*
 * Holds one menu entry: an icon key, a display title and a view name that
 * MainWindowViewModel.MenuBar_Navigate passes to the content region when the entry is chosen. The
 * setters store values without raising change notifications.
 */
using System.Runtime.CompilerServices;

namespace Brilatra.Common.Moduls
{
    /// <summary>
    /// 菜单
    /// </summary>
    public class MenuBar : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// 图标
        /// </summary>
		private string icon;
        public string Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// 显示标题
        /// </summary>
		private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }


        /// <summary>
        /// namespace
        /// </summary>
		private string nameSpace;
        /// <summary>
        /// Used as the ContentRegion navigation target. A null or empty value makes the navigate
        /// command return without navigating.
        /// </summary>
        public string NameSpace
        {
            get { return nameSpace; }
            set { nameSpace = value; }
        }


    }
}

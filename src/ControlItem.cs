/*
 * Pairs any object with a display string and an optional ID, for list controls such as combo
 * boxes. ToString returns the display text, so a control that shows items through ToString shows
 * Text, not the wrapped object.
 */
using System;

namespace Valreno.Assets.Client.Tools
{
    public class ControlItem //用于Combo的项目
    {
        private string m_text; //显示值
        private string m_id; //ID
        private object m_obj; //对象

        /// <summary>
        /// 专用的构造函数
        /// </summary>
        public ControlItem(object obj, string text)
        {
            // This constructor leaves ID null. Use the three-argument form when callers read ID.
            m_obj = obj;
            m_text = text;
        }

        /// <summary>
        /// 专用的构造函数
        /// </summary>
        public ControlItem(object obj, string text, string id)
        {
            m_obj = obj;
            m_text = text;
            m_id = id;
        }

        /// <summary>
        /// 获得显示文本
        /// </summary>
        public override string ToString()
        {
            // Returns m_text as stored, so an item built with null text has a null ToString.
            return m_text;
        }

        /// <summary>
        /// 设置或获取用于显示的值
        /// </summary>
        public string Text
        {
            get
            {
                return m_text;
            }
            set
            {
                m_text = value;
            }
        }

        /// <summary>
        /// 设置或获取用于数据库的对象属性 
        /// </summary>
        public string ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// 设置或获取用于数据库的对象属性 
        /// </summary>
        public object Object
        {
            get
            {
                return m_obj;
            }
            set
            {
                m_obj = value;
            }
        }
    }
}

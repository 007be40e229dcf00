/*
 * Wraps a list of GetItemData drop entries; it starts empty, and the getter returns the live list,
 * so added items change this object.
 */
using System.Collections.Generic;

namespace WebClient.Struct
{
    public class DropEventData : ApiStructBase
    {
        private List<GetItemData> m_drop_item_list = new List<GetItemData>();

        public List<GetItemData> drop_item_list
        {
            get
            {
                return m_drop_item_list;
            }
            set
            {
                m_drop_item_list = value;
            }
        }
    }
}

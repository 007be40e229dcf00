/*
 * Describes one exchange recipe keyed by recipe_id: a material id and count go in, a result id and
 * count come out. All five values are plain ints with no checks, so the class does not stop a
 * recipe whose counts are zero or negative, or whose material and result ids are the same.
 */
using UnityEngine;
namespace WebClient.Struct
{
    public class DicExchangeRecipe : ApiStructBase
    {
        /// <summary>
        /// Identifies the recipe itself, separate from the material and result item ids held in the
        /// other fields.
        /// </summary>
        private int m_recipe_id;
        private int m_material_id;
        private int m_material_num;
        private int m_result_id;
        private int m_result_num;
        public int recipe_id
        {
            get
            {
                return m_recipe_id;
            }
            set
            {
                m_recipe_id = value;
            }
        }
        /// <summary>
        /// 消費アイテムID
        /// </summary>
        public int material_id
        {
            get
            {
                return m_material_id;
            }
            set
            {
                m_material_id = value;
            }
        }
        /// <summary>
        /// 消費アイテム個数
        /// </summary>
        public int material_num
        {
            get
            {
                return m_material_num;
            }
            set
            {
                m_material_num = value;
            }
        }
        /// <summary>
        /// 交換アイテムID
        /// </summary>
        public int result_id
        {
            get
            {
                return m_result_id;
            }
            set
            {
                m_result_id = value;
            }
        }
        /// <summary>
        /// 交換アイテム個数
        /// </summary>
        public int result_num
        {
            get
            {
                return m_result_num;
            }
            set
            {
                m_result_num = value;
            }
        }
    }
}

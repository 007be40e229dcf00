/*
 * Holds one user entry for the follow screens. It can be built from either a followed-user record
 * or a recommended-user record, so both lists display through one type. Both conversion
 * constructors copy the same ten fields and turn the stored login time into time elapsed against a
 * server time the caller supplies. They set is_follow according to which source type was passed.
 * The parameterless constructor leaves every property at its default.
 */
using WebClient.API.follow;
using WebClient.Struct;

namespace FollowAPI
{
    public class FollowCommonData
    {
        public FollowCommonData() { }

        public FollowCommonData(FollowUserList source, int server_time)
        {
            name = source.name;
            level = source.level;
            // Stores elapsed time, not an absolute value: with server_time 5000 and
            // source.last_login 4400 this stores 600, in whatever unit both values share.
            last_login = server_time - source.last_login;
            friend_code = source.friend_code;
            weapon_item_id = source.weapon_item_id;
            weapon_level = source.weapon_level;
            weapon_rarity = source.weapon_rarity;
            costume_item_id = source.costume_item_id;
            costume_level = source.costume_level;
            costume_rarity = source.costume_rarity;
            // Marks entries from the follow list as already followed; the recommend constructor
            // below sets false instead.
            is_follow = true;
        }

        public FollowCommonData(FollowRecommendUserList source, int server_time)
        {
            name = source.name;
            level = source.level;
            last_login = server_time - source.last_login;
            friend_code = source.friend_code;
            weapon_item_id = source.weapon_item_id;
            weapon_level = source.weapon_level;
            weapon_rarity = source.weapon_rarity;
            costume_item_id = source.costume_item_id;
            costume_level = source.costume_level;
            costume_rarity = source.costume_rarity;
            is_follow = false;
        }

        public string name { get; set; }

        public int level { get; set; }

        public int last_login { get; set; }

        public string friend_code { get; set; }

        public int weapon_item_id { get; set; }

        public int weapon_level { get; set; }

        public int weapon_rarity { get; set; }

        public int costume_item_id { get; set; }

        public int costume_level { get; set; }

        public int costume_rarity { get; set; }

        public bool is_follow { get; set; }
    }
}

/*
 * Response shapes for the follow list, the recommended list and user search, each able to convert
 * its user_list into FollowCommonData. Every conversion passes the response's own
 * current_unix_time, so login times become elapsed values relative to the server clock at reply
 * time.
 */
using System.Collections.Generic;
using WebClient.Struct;
using System.Linq;
using FollowAPI;

namespace WebClient.API.follow
{

    //---------------------------------------
    public class getUserListResponse : ApiStructBase
    {

        public int result;

        public List<FollowUserList> user_list;

        public int follower_count;

        public int current_unix_time;

        public List<FollowCommonData> ToCastedList()
        {
            // Entries here come out with is_follow true; a null user_list makes Select throw
            // ArgumentNullException.
            return user_list.Select(following => new FollowCommonData(following, current_unix_time)).ToList();
        }
    }

    public class getRecommendUserListResponse : ApiStructBase
    {

        public int result;

        public List<FollowRecommendUserList> user_list;

        public int current_unix_time;

        public List<FollowCommonData> ToCastedList()
        {
            // Recommended entries come out with is_follow false.
            return user_list.Select(recommended => new FollowCommonData(recommended, current_unix_time)).ToList();
        }
    }

    public class findUserResponse : ApiStructBase
    {

        public int result;

        public List<FollowUserList> user_list;

        public int current_unix_time;

        public List<FollowCommonData> ToCastedList()
        {
            // Search hits use the follow-list constructor, so they are also marked is_follow true.
            return user_list.Select(found => new FollowCommonData(found, current_unix_time)).ToList();
        }
    }

}

/*
 * Asks the server to skip the newbie tutorial for the current user, sending the friend id with the
 * session. When the reply's result is 1, the local tutorial flag is set to its end value; any
 * other result leaves the flag unchanged.
 */
using UnityEngine;
using WebClient.API.debug;
using tm;

namespace Tutorial
{
    public class SkipTutorialAPI : MenuAPIBase<skipTutorialResponse, skipTutorialAPI>
    {
        public SkipTutorialAPI()
        {
        }

        public void Request()
        {
            Initialize();

            LogOnRequest(new object[] { });
            API_.Request(session_id, GameSystem.instance.data_system.user_param.friend_id);
        }

        protected override void Success(skipTutorialResponse response)
        {
            base.Success(response);
            if (response.result == 1)
            {
                GameSystem.instance.tutorial_system.newbie_tutorial_flag = GameDefine.TUTORIAL_FLAG.TUTORIAL_FLAG_END;
            }
        }
    }
}

/*
 * Sends the next tutorial step to the server. On a reply with result 1, the local tutorial flag is
 * set to that step; otherwise the failure is logged and the old flag is kept.
 */
using UnityEngine;
using WebClient.API.tutorial;
using tm;
using tm.Extensions;
using WebClient.Enum;

namespace Tutorial
{
    public class TutorialMoveNextAPI : MenuAPIBase<setFlagResponse, setFlagAPI>
    {
        /// <summary>
        /// Remembers the step asked for so that Success can apply it. It is -1 until Request runs,
        /// and each later Request overwrites it.
        /// </summary>
        int send_flag = -1;

        public TutorialMoveNextAPI()
        {
        }

        public void Request(int next_flag)
        {
            Initialize();
            LogOnRequest(new object[] { });
            send_flag = next_flag;

            API_.Request(session_id, next_flag);
        }

        protected override void Success(setFlagResponse response)
        {
            base.Success(response);
            if (response.result == 1)
            {
                GameSystem.instance.tutorial_system.newbie_tutorial_flag = (GameDefine.TUTORIAL_FLAG)send_flag;
            }
            else
            {
                // The current flag logged here is still the old one, shown next to the rejected
                // step.
                string message = "TUTORIAL moving next has been failed. \r\n" +
                    "friend_id:{0}\r\n" +
                    "current_flag:{1}\r\n" +
                    "next_flag:{2}\r\n";

                Debug.Log(string.Format(message,
                    GameSystem.instance.data_system.user_param.friend_id,
                    GameSystem.instance.tutorial_system.newbie_tutorial_flag,
                    send_flag).Red().Large().Bold());
            }
        }
    }
}

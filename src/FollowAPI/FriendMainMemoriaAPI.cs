/*
 * Requests a friend's main loadout by friend code and writes the returned weapon, its first symbol
 * and the costume to the Unity console. Request runs the base Initialize and LogOnRequest before
 * sending with the inherited session id. LogResponse is the base hook that formats the reply.
 */
using System.Linq;
using tm.Extensions;
using WebClient.API.follow;

namespace FollowAPI
{
    public class FriendMainMemoriaAPI : MenuAPIBase<getFriendMainResponse, getFriendMainAPI>
    {
        public void Request(string friend_code)
        {
            Initialize();
            LogOnRequest();
            API_.Request(session_id, friend_code);
        }

        protected override void LogResponse(getFriendMainResponse response)
        {
            // One template with seven slots serves all three log lines; slot 0 names the part
            // being logged.
            string message = "Friend {0} : master {1} / level {2} / rare {3}\r\n rack {4} / skill_lv {5} / status {6}";
            var weapon = response.weapon;
            UnityEngine.Debug.Log((string.Format(message,
                "weapon",
                weapon.master_id,
                weapon.level,
                weapon.rarity,
                weapon.rack,
                weapon.skill_level_list,
                weapon.status)).Green());
            //　サポートキャラのシンボルを取る
            if (weapon.symbol != null && weapon.symbol.Any())
            {
                // Only the first symbol is logged; the guard above skips this when the list is
                // null or empty.
                var symbol = weapon.symbol[0];
                // Symbols carry no rarity, rack or skill levels here, so those slots are filled
                // with 0.
                UnityEngine.Debug.Log((string.Format(message,
                "symbol",
                symbol.master_id,
                symbol.level,
                0,
                0,
                0,
                symbol.status)));
            }

            var costume = response.costume;
            UnityEngine.Debug.Log((string.Format(message,
                "costume",
                costume.master_id,
                costume.level,
                costume.rarity,
                costume.rack,
                costume.skill_level_list,
                costume.status)).Green());
        }
    }
}

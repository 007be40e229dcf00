/*
 * Two thin request wrappers over MenuAPIBase: one fetches the restoration list, and the other asks
 * the server to restore one recipe by its id.
 */
using UnityEngine;

namespace PieceAPI
{
    public class PieceGetRestorationList : MenuAPIBase<WebClient.API.memoria.getRestorationListResponse, WebClient.API.memoria.getRestorationListAPI>
    {
		public void Request()
		{
			// Initialize runs before every send, and the inherited session_id goes with each
			// request.
			Initialize();
			API_.Request(session_id);
		}
    }

    public class PieceRestoration : MenuAPIBase<WebClient.API.memoria.restorationMemoriaResponse, WebClient.API.memoria.restorationMemoriaAPI>
    {
        public void Request(int restoration_id)
        {
            Initialize();
            API_.Request(session_id, restoration_id);
        }
    }
}

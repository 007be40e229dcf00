/*
 * Requests the package list with request type 1 and stores the resulting list on the menu system's
 * package_info.
 */
using UnityEngine;



using WebClient;
using WebClient.API.shop;
using WebClient.API.user;


public class getPackageListFromHomeAPI : MenuAPIBase<getPackageListFromHomeResponse, WebClient.API.shop.getPackageListFromHomeAPI>
{
	public void Request()
    {
        Initialize();
		int request_type = 0;
		request_type = 1;
        API_.Request(session_id, request_type);
    }

	protected override void Success(getPackageListFromHomeResponse res)
    {
        base.Success(res);
        GameSystem.instance.data_system.menu_system.package_info = res.package_list;
    }
}

/*
 * Wraps user/exchangeFromRecipe: Request puts a session id and a recipe id into an
 * exchangeFromRecipeRequest. It wraps that in an exchangeFromRecipe call bound to this object's
 * Success, Failure and TimeOut, then sends it. The reply holds only result.
 */
using WebClient.Struct;

namespace WebClient.API.user
{
	/// <summary>POST parameters of user/exchangeFromRecipe.</summary>
	public class exchangeFromRecipeRequest
	{
		public string session_id;
		/// <summary>
		/// recipe_id is a string, while most ids in these requests are ints, so callers pass it as
		/// text.
		/// </summary>
		public string recipe_id;

		public exchangeFromRecipeRequest(string session_id, string recipe_id)
		{
			this.session_id = session_id;
			this.recipe_id = recipe_id;
		}
	}

	/// <summary>The call user/exchangeFromRecipe.</summary>
	public class exchangeFromRecipe : ApiRequest<exchangeFromRecipeRequest, exchangeFromRecipeResponse>
	{
		public exchangeFromRecipe(exchangeFromRecipeRequest in_request, DelegateSuccess<exchangeFromRecipeResponse> in_success, DelegateFailure in_failure, DelegateTimeOut in_time_out)
			: base(in_request, in_success, in_failure, in_time_out)
		{
		}

		public override string Path { get { return "user/exchangeFromRecipe"; } }
	}

	/// <summary>Request of user/exchangeFromRecipe, answered with a exchangeFromRecipeResponse.</summary>
	public class exchangeFromRecipeAPI : AppAPIRequest<exchangeFromRecipeResponse>
	{
		public void Request(string session_id, string recipe_id)
		{
			Send(new exchangeFromRecipe(new exchangeFromRecipeRequest(session_id, recipe_id), Success, Failure, TimeOut));
		}
	}

	/// <summary>Answer of user/exchangeFromRecipe.</summary>
	public class exchangeFromRecipeResponse : ApiStructBase
	{
		public int result;
	}
}

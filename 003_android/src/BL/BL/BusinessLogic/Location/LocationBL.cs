using System.Collections.Generic;
using System.Threading.Tasks;
using Zenriria.Model;
using Zenriria.SAL;

namespace Zenriria.BL
{
	/// <summary>
	/// The Location BusinessLogic.
	/// </summary>
	public class LocationBL : BaseBL
	{
		protected LocationSAL LocationSAL { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Zenriria.BL.LocationBL"/> class.
		/// </summary>
		public LocationBL()
		{
			LocationSAL = new LocationSAL(Environment.GetPublicKey(), Environment.GetLanguage(), UserToken);
		}

		/// <summary>
		/// Search the specified query and type.
		/// </summary>
		/// <remarks>Remarks: Every result is returned as a "Country" type. </remarks>
		/// <returns>A list of countries with a postal code, country and city.</returns>
		/// <param name="query">Query.</param>
		/// <param name="type">Type. Is optional.</param>
		public async Task<List<LocationItem>> Search(string query, string type = "")
		{
			return await LocationSAL.Search(query, type);
		}
	}
}

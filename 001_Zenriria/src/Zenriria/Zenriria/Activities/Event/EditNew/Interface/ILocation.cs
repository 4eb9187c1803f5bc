/*
 * Callbacks for receiving a chosen location or deleting one by row index.
 */
using Zenriria.Model;

namespace Zenriria.Activities.Event.EditNew.Interface
{
	internal interface ILocation
	{
		void SetLocationActivity(LocationItem locationItem);

		void DeleteLocation(int position);
	}
}

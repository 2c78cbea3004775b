/*
 * Contract for a named entry whose Active flag a user can switch on or off.
 */
namespace Telbetec.JrnDecoderHU
{
	interface IActiveItemName
		{
		string ToString();
		bool Active { get; set; }
		}
}

/*
 * Hook that CipherModule.Load calls to edit a decoded document before serializing it.
 */
using System.Xml;

namespace Telbetec.JrnDecoderHU
{
	interface IProcessXml
	{
		void Process(XmlDocument xmlDoc);
	}
}

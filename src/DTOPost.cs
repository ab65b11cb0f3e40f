using DevKit.Core;

namespace DevKit.Interface
{
	/// <summary>
	/// The mail service's contact: the same fields and checks as the hosting contact.
	/// </summary>
	public class DTOPost : DTOHost
	{
	}
}

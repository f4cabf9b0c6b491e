/*
 * Built-in module with the fixed name sys-messages whose root page is MessageListPage, using
 * default options.
 */
using MobileFramework.Core.StandardPage;
using MobileFramework.Core.StandardPage.Push;

namespace MobileFramework.Engine.Module
{
	public class MessageListService : AppModuleBase
	{
		public static readonly string NAME = "sys-messages";

		public MessageListService() : base(typeof(MessageListPage), NAME)
		{ }
	}
}

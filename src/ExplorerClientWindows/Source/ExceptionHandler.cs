using System;

namespace ExplorerClientApplication
{
	class ExceptionHandler
	{
	}
}

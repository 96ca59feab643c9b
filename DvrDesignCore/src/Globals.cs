/*
 * Holds one shared NLog logger for the core assembly.
 */
using NLog;

namespace DvrDesign.Core
{
	internal class Globals
	{
		public static Logger Logger = LogManager.GetLogger("DvrDesign.Core");
	}
}

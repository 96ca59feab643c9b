using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.VRE
{
}

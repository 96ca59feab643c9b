using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using DvrDesign.Core.Exceptions;
using NorbeRel.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.VRE
{
}

/*
 * Origin category; _undef is 0, so an unset field reads as undefined.
 */
namespace DvrDesign.Core.Domain {
    public enum EProvenienza { _undef = 0, italiana, comunita_eu, extra_comunita_eu }

}

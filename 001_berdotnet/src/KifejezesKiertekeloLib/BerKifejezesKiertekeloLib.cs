// The windows' "using BerKifejezesKiertekeloLib;" lines name this namespace. The payroll side of the
// formula engine (BerKifejezesParameter, the Ber* tokens and interpreters) stands in the namespace
// BerKifejezesKiertekelo; this one declares nothing, so those using lines compile without pulling
// in any type.
namespace BerKifejezesKiertekeloLib
{
}

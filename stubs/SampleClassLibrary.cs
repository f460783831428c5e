// Stands in for a library that ErrorScreenHandler imports and uses nothing from.
namespace SampleClassLibrary { }

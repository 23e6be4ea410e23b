// Stand-in for the Prime31 plug-ins: src/ imports the namespace and calls nothing in it.
namespace Prime31 {}

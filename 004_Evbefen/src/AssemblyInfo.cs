// The tests reach the program's internal classes and the views' controls.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

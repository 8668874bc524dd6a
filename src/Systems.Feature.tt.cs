/*
 * Base group for systems; both constructors leave it empty and subclasses fill it through Add.
 */
using Entitas;

public class Feature : Entitas.Systems {
    public Feature(string name) {
    }

    public Feature() {
    }
}

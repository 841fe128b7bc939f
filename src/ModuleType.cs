/*
 * Tags a module object with its Modules value so ModulesManager can find it.
 */
using UnityEngine;

public class ModuleType : MonoBehaviour {

    public Modules type;

}

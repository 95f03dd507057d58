/*
 * Car slot button with no behavior beyond the UISelectModel it inherits.
 */
using UnityEngine;

public class UISelectCarModel : UISelectModel
{

}

// Stand-in for Unity's UI components: they keep their values so that the host can show them.
namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }

    public class Slider : Component {
        public float value;
        public float maxValue;
    }

    public class Selectable : Component {
        //Makes this the selected object, as Unity's event system would
        public void Select() {
            Engine.Selected = this;
        }
    }

    public class Button : Selectable {
        public System.Action onClick;
    }
}

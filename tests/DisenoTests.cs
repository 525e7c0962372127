/*
 * Checks the blur size setter and the layout switchers on the main scene's objects, by setting
 * fields and resizing the screen through the host's commands. "edit" and "play" frame the steps in
 * which a layout is recorded for each screen state. A later "screen" command then shows whether
 * the recorded position, text or parent comes back. Screens of 1080 by 1920 count as portrait and
 * 1920 by 1080 as landscape, and a dpi of 100 against 420 separates the tablet states from the
 * phone states.
 */
using UnityEngine;
using ZenroVex;
using Xunit;

// Jobs 15 and 16: the blur size and the layout switchers, on the main scene's objects.
public class DisenoTests : Sesion
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test logs in first and starts on the
    /// main scene.
    /// </summary>
    public DisenoTests() { Entrar(); }

    [Fact]
    public void Blur_size_is_set_on_a_blur_material_only()
    {
        // The first set writes 7.5 into the material's _Size.
        Cmd("set Blur controlBLUR.size 7.5");
        Assert.Equal(7.5f, Go("Blur").GetComponent<controlBLUR>().material.GetFloat("_Size"));

        // After the shader is swapped for UI/Default, setting 3 must leave 7.5, so the size is
        // written only while the blur shader is on.
        Go("Blur").GetComponent<controlBLUR>().material.shader = Shader.Find("UI/Default");
        Cmd("set Blur controlBLUR.size 3");
        Assert.Equal(7.5f, Go("Blur").GetComponent<controlBLUR>().material.GetFloat("_Size"));
    }

    [Fact]
    public void A_layout_recorded_in_the_editor_is_applied_when_the_screen_turns_and_a_clean_one_is_left_alone()
    {
        // Blur has no recorded layout, so a position set while playing stays at x = 5 after the
        // screen turns to landscape.
        Cmd("set Blur Transform.localPosition 5,5,5", "screen 1920 1080 420");
        Assert.Equal(5f, Go("Blur").transform.localPosition.x);

        var boton = (RectTransform)Go("Canvas/Obras/Continuar").transform;
        var titulo = Go("Canvas/Titulo").GetComponent<UnityEngine.UI.Text>();
        // While editing, the button and the title get one set of values in portrait and another in
        // landscape; after play, each turn must bring back the values recorded for that
        // orientation.
        Cmd("screen 1080 1920 420", "edit", "set Canvas/Obras/Continuar RectTransform.anchoredPosition 0,-300", "set Canvas/Titulo Text.text Obras",
            "screen 1920 1080 420", "set Canvas/Obras/Continuar RectTransform.anchoredPosition 600,0", "set Canvas/Titulo Text.text Obras (horizontal)",
            "play", "screen 1080 1920 420");
        Assert.Equal((0f, -300f, "Obras"), (boton.anchoredPosition.x, boton.anchoredPosition.y, titulo.text));

        Cmd("screen 1920 1080 420");
        Assert.Equal((600f, "Obras (horizontal)"), (boton.anchoredPosition.x, titulo.text));
    }

    [Fact]
    public void Changing_the_states_set_copies_the_layouts_over_and_back()
    {
        var boton = (RectTransform)Go("Canvas/Obras/Continuar").transform;
        // Both layouts are recorded under the default set before statesSet becomes the four-state
        // set. At dpi 100 a portrait screen is PortraitTablet, and that state still holds −300, so
        // changing the set copied the portrait layout into it.
        Cmd("edit", "set Canvas/Obras/Continuar RectTransform.anchoredPosition 0,-300",
            "screen 1920 1080 420", "set Canvas/Obras/Continuar RectTransform.anchoredPosition 600,0",
            "set Canvas/Obras/Continuar RectTransformSwitcher.statesSet PortraitLandscapePhoneTablet", "play", "screen 1080 1920 100");
        Assert.Equal(("PortraitTablet", -300f), (Go("Canvas/Obras/Continuar").GetComponent<RectTransformSwitcher>().CurrentStateId, boton.anchoredPosition.y));

        // A value of −500 recorded under the four-state set must survive the switch back to
        // PortraitLandscape, and LastChoice keeps the set chosen last.
        Cmd("edit", "set Canvas/Obras/Continuar RectTransform.anchoredPosition 0,-500",
            "set Canvas/Obras/Continuar RectTransformSwitcher.statesSet PortraitLandscape", "play", "screen 1920 1080 100", "screen 1080 1920 420");
        Assert.Equal(-500f, boton.anchoredPosition.y);
        Assert.Equal((int)StatesSet.PortraitLandscape, OrientationChangeHandler.LastChoice);
    }

    [Fact]
    public void Parent_switchers_move_the_object_to_the_recorded_parent()
    {
        GameObject sesion = Go("Canvas/Sesion"), fondo = Go("Blur/Fondo");
        // In landscape, Sesion is given Obras as parent and Fondo is given Canvas; on a portrait
        // screen both return to their earlier parents.
        Cmd("edit", "screen 1920 1080 420", "set Canvas/Sesion RectTransform.parent Canvas/Obras", "set Blur/Fondo Transform.parent Canvas",
            "set Canvas/Sesion RectTransformParentSwitcher.statesSet PortraitLandscapePhoneTablet", "play", "screen 1080 1920 420");
        Assert.Equal(("Canvas", "Blur"), (sesion.transform.parent.name, fondo.transform.parent.name));

        Cmd("screen 1920 1080 420");
        Assert.Equal(("Obras", "Canvas"), (sesion.transform.parent.name, fondo.transform.parent.name));
    }
}

/*
 * Drives the DressUp scene through typed commands and checks what it prints (sounds, animations,
 * logs, renders), its saved preferences and the objects the stub player holds. Most tests start
 * with Load, so the scene is built and its Start messages have run before the first command.
 */
using System.Linq;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressUpTests : GameTest
{
    [Fact]
    public void CharacterStatesStartStopAndLayerTheirSounds()
    {
        Load("DressUp");
        Do("call AudioManager SetSFXVolume 0.5");
        var printed = Printed();
        Assert.Contains("[sound] SFX plays freddy_name", printed);
        // Loading the scene is expected to start the dress-up music twice, giving two identical
        // lines.
        Assert.Equal(2, printed.Count(line => line == "[sound] Music plays dressup_music"));
        Do("wait 2");
        Assert.Contains("[sound] SFX stops freddy_name", Printed());
        // The SFX source is expected back at volume 1 once the name clip has stopped, even though
        // 0.5 was set above.
        Assert.Equal(1, Source("SFX").volume);
        Do("click HatNext", "wait 0.1");
        Assert.Contains("[sound] OneShot plays sparkle once", Printed());
    }

    [Fact]
    public void HatButtonsCycleWithWrapAroundAndTheChoiceIsRestored()
    {
        Load("DressUp");
        // HatBack from the first hat wraps to the last, the knight. The 1.1 second waits let the
        // change animation end, since the buttons refuse clicks while it plays.
        Do("click HatBack", "wait 1.1");
        Assert.Equal("frd_hat_knight", PlayerPrefs.GetString("frd_hat", null));
        Do("click HatNext", "wait 1.1", "click HatNext");
        Assert.Equal("frd_hat_unicorn", PlayerPrefs.GetString("frd_hat", null));
        // Reloading the scene must read the saved hat back, as the log line of what frd wears
        // shows.
        Load("DressUp");
        Assert.Contains("[log] frd wears frd_hat_unicorn, frd_acc_standard, frd_body_standard", Printed());
    }

    [Fact]
    public void SlotWithOnlyTheStandardCostumeHidesItsButtons()
    {
        Load("DressUp");
        // The accessory slot holds only its standard costume, so both of its buttons must be
        // inactive; the hat slot keeps its buttons.
        Assert.False(Scenes.Buttons["AccNext"].gameObject.activeSelf || Scenes.Buttons["AccBack"].gameObject.activeSelf);
        Assert.True(Scenes.Buttons["HatNext"].gameObject.activeSelf);
    }

    [Fact]
    public void UserChangeSpawnsTheCharactersDustForTwoSeconds()
    {
        Load("DressUp");
        // The selector is the button's parent. The dust clone must be under it from the click
        // until two seconds later: present at 1.9 seconds, gone at 2.1.
        var selector = Parent("HatNext");
        Assert.Empty(selector.GetComponent<WardrobeSelector>().GetComponentsInChildren<Animator>());
        Do("click HatNext", "wait 1.9");
        Assert.Equal("FreddyDust(Clone)", selector.GetComponent<WardrobeSelector>().GetComponentsInChildren<Animator>().Single().name);
        Do("wait 0.2");
        Assert.Empty(selector.GetComponent<WardrobeSelector>().GetComponentsInChildren<Animator>());
    }

    [Fact]
    public void ButtonsTakeNoClickWhileTheChangeAnimationPlays()
    {
        Load("DressUp");
        Do("click HatNext");
        // Button.Click returns false when the button is not interactable or not active. Here that
        // happens during the change animation, and after 1.1 seconds clicks are accepted again.
        Assert.False(Scenes.Buttons["HatBack"].Click());
        Do("wait 1.1");
        Assert.True(Scenes.Buttons["HatBack"].Click());
    }

    [Fact]
    public void SwipesReachTheWardrobeOnlyWhileItIsEnabledAndOnlyWhenLong()
    {
        Load("DressUp");
        var wardrobe = GameManager.Instance.m_DressUpController.gameObject;
        // While the wardrobe is inactive, the 260 pixel swipe must not change the body. Once it is
        // active again, an 80 pixel swipe is too short. Only the 240 pixel leftward swipe switches
        // to clown.
        wardrobe.SetActive(false);
        Do("swipe 640 240 900 240");
        wardrobe.SetActive(true);
        Do("swipe 640 240 720 240");
        Assert.Equal("frd_body_standard", PlayerPrefs.GetString("frd_body", null));
        Do("swipe 640 240 400 240");
        Assert.Equal("frd_body_clown", PlayerPrefs.GetString("frd_body", null));
    }

    class Probe : BaseController
    {
        /// <summary>
        /// Exposes GetAnimationLength to the test.
        /// </summary>
        public float Length(Animator animator, string name) => GetAnimationLength(animator, name);
    }

    [Fact]
    public void AnimationLengthTakesTheExactNameThenAPartOfOne()
    {
        var animator = new GameObject("Probe").AddComponent<Animator>();
        // The clip lengths are idle 2, idle_long 3 and jump 1. "idle" matches exactly and gives 2,
        // not idle_long's 3. "um" is part of "jump" and gives 1. "swim" matches nothing and gives
        // 0.
        animator.runtimeAnimatorController = new RuntimeAnimatorController().State("idle", 2).State("idle_long", 3).State("jump", 1);
        var probe = animator.gameObject.AddComponent<Probe>();
        Assert.Equal(2, probe.Length(animator, "idle"));
        Assert.Equal(1, probe.Length(animator, "um"));
        Assert.Equal(0, probe.Length(animator, "swim"));
    }

    [Fact]
    public void TapOnTheChestOpensItAndTheNextClosesIt()
    {
        Load("DressUp");
        // The chest is expected at screen point 1100,120. The first tap opens it with a creak, and
        // the second closes it with a thud.
        Do("tap 1100 120", "wait 0.1");
        var printed = Printed();
        Assert.Contains("[sound] OneShot plays chest_creak once", printed);
        Assert.Contains("[anim] Chest: chest_open", printed);
        Do("tap 1100 120", "wait 0.1");
        printed = Printed();
        Assert.Contains("[sound] OneShot plays chest_thud once", printed);
        Assert.Contains("[anim] Chest: chest_closed", printed);
    }

    [Fact]
    public void TapOffTheChestOrOverUIDoesNothing()
    {
        Load("DressUp");
        Printed();
        // At 950,120 the tap misses the chest. The tapui tap hits the chest with the pointer over
        // UI, so neither tap may print a chest line.
        Do("tap 950 120", "tapui 1100 120", "wait 0.1");
        Assert.DoesNotContain(Printed(), line => line.Contains("chest"));
    }

    [Fact]
    public void TapOnATreePlaysTreeTapAndIdlesStartAtRandomPoints()
    {
        Load("DressUp");
        var trees = GameManager.Instance.transform.parent.GetComponentsInChildren<TreeController>();
        // Each tree is expected to start its idle at a random point, so two trees differ in
        // normalized time.
        Assert.NotEqual(trees[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime, trees[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime);
        Do("tap 150 480", "wait 0.1");
        var printed = Printed();
        Assert.Contains("[anim] Tree1: tree_tap", printed);
        Assert.Contains("[sound] OneShot plays leaves_rustle once", printed);
    }

    [Fact]
    public void CharacterCameraRendersIntoTheScreenSizedTextureTheViewShows()
    {
        Load("DressUp");
        var view = Find<CharacterRenderTextureHandler>().GetComponent<RawImage>();
        Assert.NotNull(view.texture);
        // The second Camera under the scene root is the character camera. Its target must be the
        // very texture the RawImage shows.
        Assert.Same(view.texture, GameManager.Instance.transform.parent.GetComponentsInChildren<Camera>()[1].targetTexture);
        Assert.Contains("[render] CharacterCamera renders into a 1280x720 texture", Printed());
    }

    [Fact]
    public void MaskMaterialReplacesTheRendererMaterialItsNameHolds()
    {
        Load("DressUp");
        var names = Find<SkeletonPartsRenderer>().MeshRenderer.materials.Select(m => m.name);
        // The first material is expected to be the mask material itself, and the second a copy
        // named with " (Instance)".
        Assert.Equal(new[] { "freddy_body_mask", "freddy_hat (Instance)" }, names);
    }
}

/*
 * Runs a play session with the ball. Entering locks the ball's touches and runs the cat at 2.5
 * times speed to the locator on its side of the ball, retargeting each frame. On arrival the cat
 * faces the ball, the ball stops and the Play animation starts, with the ball sprite rocking to
 * its frames. At 2 the session ends and the state moves to Entangled, after three sounds and
 * hearts. Ending spends wool, turns it into experience, may show a level-up, saves, and fades the
 * ball out when no wool is left.
 */
using System.Collections;
using UnityEngine;

public class CharacterPlayState : MonoBehaviour, IState
{
    private EventScheduler _scheduler;
    private EventScheduler.Event _endPlaying;
    private Transform _target;
    private Quaternion? _ballBaseRot;
    private GameObject _walkSound;

    private static Character character
    {
        get { return Character.finder.cached; }
    }

    private static AppSettings settings
    {
        get { return AppSettingsManager.cachedSettings; }
    }

    private static Ball ball
    {
        get { return Ball.finder.cached; }
    }

    private ICageItemsData cageItemsData
    {
        get { return DataFinder.Cached<ICageItemsData>(); }
    }

    private ICountableItemsData countableItemsData
    {
        get { return DataFinder.Cached<ICountableItemsData>(); }
    }

    private int idealWoolCountPerPlay
    {
        get
        {
            // Wool per play by stock: 1 up to 10, 10 up to 50, then 10 more per band of 50 up to
            // 450, and 100 above; e.g. 75 gives 20, and 0 or less gives 0.
            var wool = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
            if (wool.count <= 0) return 0;
            if (wool.count <= 10) return 1;
            if (wool.count <= 50) return 10;
            if (wool.count <= 100) return 20;
            if (wool.count <= 150) return 30;
            if (wool.count <= 200) return 40;
            if (wool.count <= 250) return 50;
            if (wool.count <= 300) return 60;
            if (wool.count <= 350) return 70;
            if (wool.count <= 400) return 80;
            if (wool.count <= 450) return 90;
            return 100;
        }
    }

    private int actualWoolCountPerPlay
    {
        get
        {
            var ideal = idealWoolCountPerPlay;
            var level = DataFinder.Cached<ILevelData>().level;
            // Experience still needed for the next level, never below zero.
            var leftExp = Mathf.Max(0, settings.levelSettings.GetExpForLevel(level + 1) - DataFinder.Cached<ILevelData>().exp);

            var ballMetadata = (BallMetadata)NyankoCageItems.Balls(settings)[NyankoCageItems.Ball(cageItemsData).current];
            var acquisitionExp = ballMetadata.expPerWool * ideal;

            // Spends no more wool than the next level needs, rounding up: with 10 exp per wool,
            // ideal 20 and 45 left, 200 is not below 45, 45 / 10 is 4, 40 falls short, so 5.
            if (acquisitionExp < leftExp) return ideal;
            var woolCount = leftExp / ballMetadata.expPerWool;
            return (woolCount * ballMetadata.expPerWool >= leftExp ? woolCount : woolCount + 1);
        }
    }

    public void OnEnter(Hashtable parameters)
    {
        ball.touchLocker.Lock(this);

        // A cat at or left of the ball goes to the left locator.
        _target = (character.transform.position.x <= ball.transform.position.x ? ball.leftCatLocator : ball.rightCatLocator);
        // Multiplies the current scale; OnExit sets it back to 1.
        character.walk.timeScale *= 2.5f;
        character.walk.WalkTo(_target.position, () =>
        {
            if (_target == ball.leftCatLocator)
            {
                character.flip.SetRight();
            }
            else
            {
                character.flip.SetLeft();
            }

            BeginPlaying();
        });
        // Destroyed in Update once walking ends, or in OnExit.
        _walkSound = (GameObject)Instantiate(Resources.Load(@"SE/Walk Sound", typeof(GameObject)));
    }

    public void OnExit()
    {
        Destroy(_walkSound);

        if (character.walk.isWalking) character.walk.Abort();
        character.walk.timeScale = 1f;

        // If the state is left before the end event fires, it is cancelled and run at once, so the
        // wool and experience of this play still apply.
        if (_scheduler.IsEventQueued(_endPlaying))
        {
            _scheduler.CancelEvent(_endPlaying);
            _endPlaying.action();
        }
        // The move to Entangled and the sounds and hearts still pending are dropped with it.
        _scheduler.CancelAllEvents();

        _endPlaying = null;
        _target = null;

        ball.touchLocker.Unlock(this);
    }

    private void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    private void Update()
    {
        if (character.walk.isWalking)
        {
            // Follows the locator, which moves with the ball.
            character.walk.ChangeTarget(_target.position);
        }
        else
        {
            Destroy(_walkSound);
        }

        // Rocking happens only between BeginPlaying and EndPlaying.
        if (_ballBaseRot == null) return;

        var direction = _target == ball.leftCatLocator ? 1 : -1;
        // Frames ending in Play1_1 and Play1_3 tilt the ball 15 degrees each way from its saved
        // rotation, mirrored on the right side; other frames restore it.
        if (character.animator.spriteAnimator.Sprite.spriteName.EndsWith("Play1_1"))
        {
            ball.sprite.transform.rotation = _ballBaseRot.Value * Quaternion.AngleAxis(15 * -direction, Vector3.forward);
        }
        else if (character.animator.spriteAnimator.Sprite.spriteName.EndsWith("Play1_3"))
        {
            ball.sprite.transform.rotation = _ballBaseRot.Value * Quaternion.AngleAxis(15 * direction, Vector3.forward);
        }
        else
        {
            ball.sprite.transform.rotation = _ballBaseRot.Value;
        }
    }

    private void BeginPlaying()
    {
        // Stopping keeps the ball beside the cat and ends any bounce; the rotation saved next is
        // the base for rocking.
        ball.Stop();
        _ballBaseRot = ball.sprite.transform.rotation;
        character.animator.PlayAnimation("Play");
        _endPlaying = _scheduler.ScheduleEvent(EndPlaying, 2f);
        // Both events are due at 2, so ending the play and entering Entangled come together.
        _scheduler.ScheduleEvent(() => character.ai.stateManager.ChangeState("Entangled"), 2f);
        for (int i = 0; i < 3; i++)
        {
            // Sounds and hearts come at 0, about 0.67 and about 1.33.
            _scheduler.ScheduleEvent(() =>
            {
                var playSound = (GameObject)Instantiate(Resources.Load(@"SE/Play Sound", typeof(GameObject)));
                Destroy(playSound, playSound.audio.clip.length);

                CreateHeart();
            }, (1f / 1.5f) * i);
        }
    }

    private void EndPlaying()
    {
        _ballBaseRot = null;

        // Rolls the ball 0.3 sideways, the direction being the negated sign of the cat's x scale.
        ball.SlowMove((int)Mathf.Sign(-character.flip.cachedTransform.localScale.x));

        var homeScreenState = ScreenManager.finder.cached.GetState("Home");

        var wool = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
        // Consume returns the count actually spent, and experience is given only for that.
        var consumedCount = wool.Consume(actualWoolCountPerPlay);
        if (consumedCount > 0)
        {
            var ballMetadata = (BallMetadata)NyankoCageItems.Balls(settings)[NyankoCageItems.Ball(cageItemsData).current];
            var exp = ballMetadata.expPerWool * consumedCount;

            bool leveledUp;
            character.levelManager.AddExp(exp, out leveledUp);

            if (leveledUp)
            {
                var helper = homeScreenState.screen.GetComponent<LevelUpHelper>();
                helper.ShowLevelUpDialogAndTryEvolve();
            }

            SaveManager.finder.cached.Save();

            var homeView = homeScreenState.screen.GetComponent<HomeView>();
            homeView.RefreshDisplayLevel(true, true, false, leveledUp);
        }

        // With no wool left the ball fades and its collider turns off.
        if (wool.count <= 0)
        {
            Ball.finder.cached.FadeOut();
        }
    }

    private void CreateHeart()
    {
        var heart = (GameObject)Instantiate(Resources.Load("Heart", typeof(GameObject)));
        // Each heart gets a random size from half to full scale and appears 0.2 above the cat.
        var size = Random.Range(0.5f, 1.0f);
        heart.transform.parent = UIRoot.list[0].transform;
        heart.transform.position = character.transform.position + Vector3.up * 0.2f;
        heart.transform.localScale = new Vector3(size, size, 1);
    }
}

// Small working replacement for the maker's localization library: English at start, no translations
// shipped, and a language menu of blank placeholder entries, one per language the game has a title for.
using System;
using UnityEngine;

namespace PRIDALIN
{
    public class PRIDALINLocalizationController : MonoBehaviour
    {
        public static PRIDALINLocalizationController Instance;
        static SystemLanguage selected = SystemLanguage.English;
        public event Action languageChanged;

        public static SystemLanguage GetSelectedLanguage => selected;

        void Awake()
        {
            Instance = this;
        }

        public void SelectLanguage(SystemLanguage language)
        {
            selected = language;
            languageChanged?.Invoke();
        }
    }

    public static class PRIDALINLocalizationExtended
    {
        public static string TranslateIfAvailable(string text)
        {
            return text;
        }
    }

    // Show() opens the menu; tapping an entry selects that language and closes it.
    public class PRIDALINMultiLanguageMenu : MonoBehaviour
    {
        public static PRIDALINMultiLanguageMenu Instance;
        static readonly SystemLanguage[] languages =
        {
            SystemLanguage.Arabic, SystemLanguage.Chinese, SystemLanguage.Dutch, SystemLanguage.English, SystemLanguage.French,
            SystemLanguage.German, SystemLanguage.Japanese, SystemLanguage.Korean, SystemLanguage.Russian, SystemLanguage.Spanish
        };
        GameObject menu;
        Camera menuCamera;

        void Awake()
        {
            Instance = this;
            menu = new GameObject("PRIDALINMultiLanguageMenu_Panel");
            menu.transform.parent = transform;
            menu.transform.position = new Vector3(-5000, 0, 0);
            var cameraObject = new GameObject("PRIDALINMultiLanguageMenu_Camera");
            cameraObject.transform.parent = menu.transform;
            cameraObject.transform.localPosition = new Vector3(0, 0, -10);
            menuCamera = cameraObject.AddComponent<Camera>();
            menuCamera.depth = 10;
            var blank = new Material("Blank");
            for (int i = 0; i < languages.Length; i++)
            {
                var entry = new GameObject(languages[i].ToString());
                entry.transform.parent = menu.transform;
                entry.transform.localPosition = new Vector3(i < 5 ? -3 : 3, 4 - 2 * (i % 5), 0);
                entry.transform.localScale = new Vector3(5, 1.5f, 1);
                entry.AddComponent<BoxCollider>();
                entry.AddComponent<MeshRenderer>().sharedMaterial = blank;
                entry.AddComponent<TextMesh>().text = languages[i].ToString();
            }
            menu.SetActive(false);
        }

        public void Show()
        {
            menu.SetActive(true);
        }

        void Update()
        {
            if (!menu.activeSelf || !Input.GetMouseButtonDown(0)) return;
            if (!Physics.Raycast(menuCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit)) return;
            foreach (var language in languages)
            {
                if (hit.collider.name == language.ToString())
                {
                    PRIDALINLocalizationController.Instance.SelectLanguage(language);
                    menu.SetActive(false);
                }
            }
        }
    }
}

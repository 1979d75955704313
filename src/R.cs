// This file is auto-generated.
using UnityEngine;

/// <summary>Wrapper for resource paths.</summary>
public class R {

/// <summary>Wrapper for layers.</summary>
public static class Layer {
    /// <summary>
    /// These values are Unity's built-in layer names. A name handed to LayerMask.NameToLayer must
    /// match the project's layer list exactly, or that call returns -1.
    /// </summary>
    public static readonly string Default = "Default";
    public static readonly string TransparentFX = "TransparentFX";
    /// <summary>
    /// The field drops the space but the value keeps it, because Unity's built-in layer is named
    /// with a space; pass the value, never the field name written as text.
    /// </summary>
    public static readonly string IgnoreRaycast = "Ignore Raycast";
    public static readonly string Water = "Water";
    public static readonly string UI = "UI";
}

/// <summary>Wrapper for localizations.</summary>
public static class Locale {
    /// <summary>
    /// Every value repeats its field name, so searching the localization data for a key leads back
    /// to its field. The fields are static readonly rather than const, so callers read them at run
    /// time and do not bake the string into their own code.
    /// </summary>
    public static readonly string ui_accept = "ui_accept";
    public static readonly string ui_cancel = "ui_cancel";
    public static readonly string ui_on = "ui_on";
    public static readonly string ui_off = "ui_off";
    public static readonly string ui_play = "ui_play";
    public static readonly string ui_case = "ui_case";
    public static readonly string ui_phase = "ui_phase";
    public static readonly string ui_total = "ui_total";
    public static readonly string ui_continue = "ui_continue";
    public static readonly string ui_close = "ui_close";
    public static readonly string ui_go = "ui_go";
    public static readonly string ui_return = "ui_return";
    public static readonly string ui_search = "ui_search";
    public static readonly string ui_reset = "ui_reset";
    public static readonly string ui_omit = "ui_omit";
    public static readonly string ui_write = "ui_write";
    public static readonly string ui_catch = "ui_catch";
    public static readonly string ui_share = "ui_share";
    public static readonly string ui_play_again = "ui_play_again";
    public static readonly string ui_better_score = "ui_better_score";
    public static readonly string ui_end_game = "ui_end_game";
    /// <summary>
    /// Form keys come in numbered runs, each next to an unnumbered base key: form_field_01 to
    /// form_field_10 and form_people_01 to form_people_03.
    /// </summary>
    public static readonly string form_title = "form_title";
    public static readonly string form_description = "form_description";
    public static readonly string form_field = "form_field";
    /// <summary>
    /// Numbers are zero-padded to two digits. Code that builds a key from an index must pad the
    /// same way: index 7 gives "form_field_07", while an unpadded "form_field_7" misses.
    /// </summary>
    public static readonly string form_field_01 = "form_field_01";
    public static readonly string form_field_02 = "form_field_02";
    public static readonly string form_field_03 = "form_field_03";
    public static readonly string form_field_04 = "form_field_04";
    public static readonly string form_field_05 = "form_field_05";
    public static readonly string form_field_06 = "form_field_06";
    public static readonly string form_field_07 = "form_field_07";
    public static readonly string form_field_08 = "form_field_08";
    public static readonly string form_field_09 = "form_field_09";
    public static readonly string form_field_10 = "form_field_10";
    public static readonly string form_people = "form_people";
    public static readonly string form_people_01 = "form_people_01";
    public static readonly string form_people_02 = "form_people_02";
    public static readonly string form_people_03 = "form_people_03";
    public static readonly string story_title = "story_title";
    public static readonly string story_subtitle = "story_subtitle";
    public static readonly string story_text = "story_text";
    public static readonly string header_trailer = "header_trailer";
    public static readonly string header_game = "header_game";
    public static readonly string header_play = "header_play";
    public static readonly string header_karma = "header_karma";
    public static readonly string video_skip = "video_skip";
    public static readonly string video_error = "video_error";
    public static readonly string main_characters_title = "main_characters_title";
    public static readonly string main_characters_hello = "main_characters_hello";
    public static readonly string partners_title = "partners_title";
    public static readonly string menu_exit_confirm = "menu_exit_confirm";
    public static readonly string case_main_title = "case_main_title";
    public static readonly string case_main_subtitle = "case_main_subtitle";
    public static readonly string case_title = "case_title";
    /// <summary>
    /// Phases 1 to 3 each have title, subtitle, description and score keys.
    /// </summary>
    public static readonly string case_phase_1_title = "case_phase_1_title";
    public static readonly string case_phase_1_subtitle = "case_phase_1_subtitle";
    public static readonly string case_phase_1_description = "case_phase_1_description";
    public static readonly string case_phase_1_score = "case_phase_1_score";
    public static readonly string case_phase_2_title = "case_phase_2_title";
    public static readonly string case_phase_2_subtitle = "case_phase_2_subtitle";
    public static readonly string case_phase_2_description = "case_phase_2_description";
    public static readonly string case_phase_2_score = "case_phase_2_score";
    /// <summary>
    /// Only phases 2 and 3 have a hint key. A key built as "case_phase_" plus the number plus
    /// "_hint" exists for 2 and 3 but not for 1.
    /// </summary>
    public static readonly string case_phase_2_hint = "case_phase_2_hint";
    public static readonly string case_phase_3_title = "case_phase_3_title";
    public static readonly string case_phase_3_subtitle = "case_phase_3_subtitle";
    public static readonly string case_phase_3_description = "case_phase_3_description";
    public static readonly string case_phase_3_score = "case_phase_3_score";
    public static readonly string case_phase_3_hint = "case_phase_3_hint";
    /// <summary>
    /// This key ends in "confirmation", while the exit keys below end in "confirm". The suffixes
    /// vary, so copy these keys exactly instead of deriving them.
    /// </summary>
    public static readonly string case_phase_reset_confirmation = "case_phase_reset_confirmation";
    public static readonly string case_karma = "case_karma";
    public static readonly string case_badges = "case_badges";
    public static readonly string case_vulnerabilities = "case_vulnerabilities";
    public static readonly string case_tips = "case_tips";
    public static readonly string case_phase_exit_confirm = "case_phase_exit_confirm";
    public static readonly string case_exit_confirm = "case_exit_confirm";
    public static readonly string case_end_game_question = "case_end_game_question";
    /// <summary>
    /// Tutorial keys exist for phase 1 (01 to 05) and phase 3 (01 to 10), and none exist for phase
    /// 2. A loop over phase 3 must stop at 10, which gives "phase_3_tutorial_text_10".
    /// </summary>
    public static readonly string phase_1_tutorial_text_01 = "phase_1_tutorial_text_01";
    public static readonly string phase_1_tutorial_text_02 = "phase_1_tutorial_text_02";
    public static readonly string phase_1_tutorial_text_03 = "phase_1_tutorial_text_03";
    public static readonly string phase_1_tutorial_text_04 = "phase_1_tutorial_text_04";
    public static readonly string phase_1_tutorial_text_05 = "phase_1_tutorial_text_05";
    public static readonly string phase_3_tutorial_text_01 = "phase_3_tutorial_text_01";
    public static readonly string phase_3_tutorial_text_02 = "phase_3_tutorial_text_02";
    public static readonly string phase_3_tutorial_text_03 = "phase_3_tutorial_text_03";
    public static readonly string phase_3_tutorial_text_04 = "phase_3_tutorial_text_04";
    public static readonly string phase_3_tutorial_text_05 = "phase_3_tutorial_text_05";
    public static readonly string phase_3_tutorial_text_06 = "phase_3_tutorial_text_06";
    public static readonly string phase_3_tutorial_text_07 = "phase_3_tutorial_text_07";
    public static readonly string phase_3_tutorial_text_08 = "phase_3_tutorial_text_08";
    public static readonly string phase_3_tutorial_text_09 = "phase_3_tutorial_text_09";
    public static readonly string phase_3_tutorial_text_10 = "phase_3_tutorial_text_10";
    /// <summary>
    /// One title key plus three level keys: low, medium and high.
    /// </summary>
    public static readonly string vulnerability_title = "vulnerability_title";
    public static readonly string vulnerability_low = "vulnerability_low";
    public static readonly string vulnerability_medium = "vulnerability_medium";
    public static readonly string vulnerability_high = "vulnerability_high";
    public static readonly string settings_title = "settings_title";
    public static readonly string settings_music = "settings_music";
    public static readonly string settings_effects = "settings_effects";
    /// <summary>
    /// Three size choices follow the base key: small, medium and big. Any other suffix has no
    /// entry.
    /// </summary>
    public static readonly string settings_font_size = "settings_font_size";
    public static readonly string settings_font_size_small = "settings_font_size_small";
    public static readonly string settings_font_size_medium = "settings_font_size_medium";
    public static readonly string settings_font_size_big = "settings_font_size_big";
    /// <summary>
    /// Reset has a title, a subtitle and a confirm key, and the confirm key ends in "confirm".
    /// </summary>
    public static readonly string settings_reset_game = "settings_reset_game";
    public static readonly string settings_reset_game_subtitle = "settings_reset_game_subtitle";
    public static readonly string settings_reset_game_confirm = "settings_reset_game_confirm";
    public static readonly string share_title = "share_title";
    public static readonly string share_caption = "share_caption";
    /// <summary>
    /// The per-phase subtitles follow the same 1-to-3 numbering as the case phase keys, so phase 2
    /// gives "share_subtitle_phase_2".
    /// </summary>
    public static readonly string share_subtitle_phase_1 = "share_subtitle_phase_1";
    public static readonly string share_subtitle_phase_2 = "share_subtitle_phase_2";
    public static readonly string share_subtitle_phase_3 = "share_subtitle_phase_3";
    public static readonly string share_description = "share_description";
    public static readonly string share_error = "share_error";
    public static readonly string scene_help_description_01 = "scene_help_description_01";
    /// <summary>
    /// A cib_help_none key exists for the scene, email and map prefixes. Only the map prefix also
    /// has plain cib_help and cib_help_error keys.
    /// </summary>
    public static readonly string scene_cib_help_none = "scene_cib_help_none";
    public static readonly string scene_view_chat = "scene_view_chat";
    public static readonly string email_title = "email_title";
    public static readonly string email_description_01 = "email_description_01";
    public static readonly string email_description_02 = "email_description_02";
    public static readonly string email_cib_help_none = "email_cib_help_none";
    /// <summary>
    /// Each email part has a key and a matching "_value" key: to, subject and content. Keep both
    /// keys of a pair when adding or renaming a part.
    /// </summary>
    public static readonly string email_to = "email_to";
    public static readonly string email_to_value = "email_to_value";
    public static readonly string email_subject = "email_subject";
    public static readonly string email_subject_value = "email_subject_value";
    public static readonly string email_content = "email_content";
    public static readonly string email_content_value = "email_content_value";
    public static readonly string email_check = "email_check";
    public static readonly string tip_help = "tip_help";
    public static readonly string tip_hello = "tip_hello";
    public static readonly string tip_collected = "tip_collected";
    /// <summary>
    /// Map keys make up the largest group. Most of them fall into three kinds: travel, location and
    /// suspect.
    /// </summary>
    public static readonly string map_help_description_01 = "map_help_description_01";
    public static readonly string map_visit = "map_visit";
    public static readonly string map_travel = "map_travel";
    public static readonly string map_suspects = "map_suspects";
    public static readonly string map_travel_tip = "map_travel_tip";
    public static readonly string map_cib_help = "map_cib_help";
    public static readonly string map_cib_help_none = "map_cib_help_none";
    public static readonly string map_cib_help_error = "map_cib_help_error";
    /// <summary>
    /// There are two travel confirmations, one for a city and one for a location. The caller must
    /// pick the one that fits its destination.
    /// </summary>
    public static readonly string map_travel_city_confirmation = "map_travel_city_confirmation";
    public static readonly string map_travel_location_confirmation = "map_travel_location_confirmation";
    /// <summary>
    /// The error keys share the "map_" prefix and end in "_error", except for the game-over,
    /// warning and all-cities keys.
    /// </summary>
    public static readonly string map_travel_error = "map_travel_error";
    public static readonly string map_time_error = "map_time_error";
    public static readonly string map_villain_error = "map_villain_error";
    public static readonly string map_all_cities_visited = "map_all_cities_visited";
    public static readonly string map_time_warning = "map_time_warning";
    public static readonly string map_game_over = "map_game_over";
    public static readonly string map_location_hint = "map_location_hint";
    public static readonly string map_location_hint_title = "map_location_hint_title";
    public static readonly string map_location_welcome = "map_location_welcome";
    public static readonly string map_suspect_hint = "map_suspect_hint";
    public static readonly string map_suspect_suspect = "map_suspect_suspect";
    public static readonly string map_suspect_search = "map_suspect_search";
    public static readonly string map_suspect_card_title = "map_suspect_card_title";
    public static readonly string map_suspect_name = "map_suspect_name";
    public static readonly string map_suspect_description = "map_suspect_description";
    /// <summary>
    /// Each suspect attribute has its own key: gender, hair color, hair type, eye color, skin type
    /// and accessories.
    /// </summary>
    public static readonly string map_suspect_gender = "map_suspect_gender";
    public static readonly string map_suspect_hair_color = "map_suspect_hair_color";
    public static readonly string map_suspect_hair_type = "map_suspect_hair_type";
    public static readonly string map_suspect_eye_color = "map_suspect_eye_color";
    public static readonly string map_suspect_skin_type = "map_suspect_skin_type";
    public static readonly string map_suspect_accessories = "map_suspect_accessories";
    public static readonly string map_suspect_report = "map_suspect_report";
}

/// <summary>Wrapper for resource paths inside 'Resources'.</summary>
public static class Path {
    /// <summary>
    /// Resources.Load takes paths relative to a Resources folder and without a file extension, so
    /// these values have none.
    /// </summary>
    public static readonly string app_data = "app_data";
    public static readonly string characters_data = "characters_data";
    public static readonly string suspects_data = "suspects_data";
    public static readonly string videos = "videos";
    public static readonly string fb_share_thumbnail = "fb_share_thumbnail";
    /// <summary>
    /// There is one share-link key for each of Android, iOS and WebGL, and no fallback. Code that
    /// chooses one by platform needs a branch for each of the three.
    /// </summary>
    public static readonly string fb_android_share_link = "fb_android_share_link";
    public static readonly string fb_ios_share_link = "fb_ios_share_link";
    public static readonly string fb_webgl_share_link = "fb_webgl_share_link";
}

/// <summary>Wrapper for scenes.</summary>
public static class Scene {
    /// <summary>
    /// This is the only scene listed. Loading a scene by name needs that name in the build's scene
    /// list.
    /// </summary>
    public static readonly string main = "main";
}

/// <summary>Wrapper for sorting layers.</summary>
public static class SortingLayer {
    /// <summary>
    /// This is the sorting layer every Unity project has by default.
    /// </summary>
    public static readonly string Default = "Default";
}

/// <summary>Wrapper for tags.</summary>
public static class Tag {
    /// <summary>
    /// These are the tags every Unity project defines, so they exist without any change in the Tag
    /// Manager.
    /// </summary>
    public static readonly string Untagged = "Untagged";
    public static readonly string Respawn = "Respawn";
    public static readonly string Finish = "Finish";
    /// <summary>
    /// Unity leaves objects with this tag out of player builds.
    /// </summary>
    public static readonly string EditorOnly = "EditorOnly";
    /// <summary>
    /// Camera.main returns an enabled camera that has this tag.
    /// </summary>
    public static readonly string MainCamera = "MainCamera";
    public static readonly string Player = "Player";
    public static readonly string GameController = "GameController";
}

/// <summary>Wrapper for vars.</summary>
public static class Var {
    /// <summary>
    /// There is one key for Android, one for iOS and a shared "other" key for every remaining
    /// platform. The values are names to look up, not the tracking codes themselves.
    /// </summary>
    public static readonly string google_analytics_android_tracking_code = "google_analytics_android_tracking_code";
    public static readonly string google_analytics_ios_tracking_code = "google_analytics_ios_tracking_code";
    public static readonly string google_analytics_other_tracking_code = "google_analytics_other_tracking_code";
}

/// <summary>Wrapper for Public Settings enumeration.</summary>
public static class Setting {
    /// <summary>
    /// These values are all single lowercase words except preferredRefreshRate.
    /// </summary>
    public static readonly string cursor = "cursor";
    public static readonly string resolution = "resolution";
    public static readonly string fullscreen = "fullscreen";
    /// <summary>
    /// This key uses camelCase, unlike the snake_case keys elsewhere in R. A lookup written as
    /// "preferred_refresh_rate" would not match it.
    /// </summary>
    public static readonly string preferredRefreshRate = "preferredRefreshRate";
    public static readonly string quality = "quality";
}
}

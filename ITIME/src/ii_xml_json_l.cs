/*
 * Extracts values for a set of registered names from XML or JSON text, one record at a time, even
 * when the text arrives in chunks. Callers register names with xml_json_data_v and then call
 * xml_json_run repeatedly. Each call scans from a saved index with a character state machine. It
 * returns 0 when every name has a value (xml_json becomes 1) or when the text runs out, and 1 on
 * error. xml_json_continue_v appends more text, so partial keys and values carry over from one
 * chunk to the next.
 */
using System.Collections.Generic;

public class ii_xml_json_l {
    private ii_z_l z_p;
    /// <summary>
    /// States held in psw: NOT is outside any target, KEY reads a tag or key name, KEY_CHK skips
    /// spaces after a matched start tag, KEY2 and VALUE2 read an XML attribute, VALUE reads
    /// content, VALUE_CHK decides after a '&lt;' in content, and KEY_END reads a closing tag name.
    /// </summary>
    private int NOT = 0,
        KEY = 1, KEY_CHK = 2,
        KEY2 = 3, VALUE2 = 4,
        VALUE = 5, VALUE_CHK = 6, KEY_END = 7;

    /// <summary>
    /// Set by xml_json_v to 0 when no name is filled, 1 when all are filled and 2 when only some
    /// are; for example, flags [1,0] give 2 and [1,1] give 1.
    /// </summary>
    public int xml_json = 0;
    /// <summary>
    /// Index of the next character to scan; it survives between calls so that xml_json_run resumes
    /// where it stopped.
    /// </summary>
    private int xml_json_cnt = 0;
    private int xml_json_begin = 0;
    private int psw = 0;
    /// <summary>
    /// sw_quote is 0 outside quotes, 1 inside double quotes and 2 inside single quotes; skip_quote
    /// marks the character after a JSON backslash; level is the nesting depth.
    /// </summary>
    private int skip_quote = 0; private int sw_quote = 0; private int level = 0;
    /// <summary>
    /// Parallel lists with one index per registered name: the extracted value, the filled flag for
    /// the current record, the name to match and the name as registered.
    /// </summary>
    public List<string> s_xml_json_data_a = new List<string>();
    public List<int> i_xml_json_sw_a = new List<int>();
    public List<string> s_xml_json_name_a = new List<string>();
    public List<string> s_xml_json_name_org_a = new List<string>();

    private string xml_json_s = "", value_s = "", key_s = "", key_keep_s = "", key2_s = "", key_end_s = "", key_end_keep_s = "";
    /// <summary>
    /// now_level is the depth at which a registered key was matched, or -1 while there is none;
    /// name_cnt and name2_cnt hold the matched element and attribute indexes, or -1.
    /// </summary>
    private int now_level = -1, name_cnt = -1, name2_cnt = -1;

    public ii_xml_json_l(ii_z_l z_ni, string s_si, int xml_json_begin_ii) {
        z_p = z_ni;
        xml_json_s = s_si;
        xml_json_begin = xml_json_begin_ii;
    }
    /// <summary>
    /// Registers a name: its slot starts empty and unfilled, and the uppercased text after the
    /// index2c_i position of '.' becomes the match key. In JSON mode that key is quoted, because
    /// JSON keys are collected together with their quotes.
    /// </summary>
    public void xml_json_data_v(string si) {
        z_p.add_s(s_xml_json_data_a, "");
        z_p.add_s(s_xml_json_name_org_a, si);
        z_p.add_s(s_xml_json_name_a, (1 == xml_json_begin ? "\"" : "") + z_p.upper_s(z_p.substring2_s(si, z_p.index2c_i(si, '.') + 1)) + (1 == xml_json_begin ? "\"" : ""));
        z_p.add_i(i_xml_json_sw_a, 0);
    }
    public void xml_json_continue_v(string s_si) {
        // Keeps the unscanned tail and appends the new chunk: text "abcdef" scanned up to index 4
        // plus "gh" becomes "efgh" with the index back at 0.
        xml_json_s = z_p.substring2_s(xml_json_s, xml_json_cnt) + s_si;
        xml_json_cnt = 0;
    }
    
    public int xml_json_run() {
        char c_c;
        // A record completed in the previous call is reset so that collection starts over; value_b
        // has already cleared the flags.
        if (xml_json == 1) {
            xml_json = 0;
        }
        if (z_p.count_s_i(s_xml_json_data_a) == 0) {
            z_p.err_s = "data not found";
            return 1;
        }
        for (; xml_json_cnt < z_p.length(xml_json_s); xml_json_cnt++) {
            c_c = z_p.at_s_c(xml_json_s, xml_json_cnt);
            // Tabs are dropped everywhere and never reach a key or value.
            if (c_c != '\t') {
                if (xml_json_begin == 0) {
                    if ('"' == c_c) {
                        if (2 != sw_quote)
                            sw_quote = 0 == sw_quote ? 1 : 0;
                    } else if ('\'' == c_c && 1 != sw_quote) {
                        sw_quote = 0 == sw_quote ? 2 : 0;
                    }
                    if (0 == sw_quote) {
                        if (KEY_CHK == psw) {
                            if (' ' == c_c) {
                                continue;
                            } else {
                                psw = VALUE;
                            }
                        }
                        // After a '<' in content, '/' lowers the depth and anything else opens a
                        // child. Falling below 1 means the matched element's own closing tag.
                        // Otherwise the swallowed '<' is restored so child markup stays raw; for
                        // example, <a><b>x</b></a> with A registered yields "<b>x</b>".
                        if (VALUE_CHK == psw) {
                            if (' ' == c_c) {
                                continue;
                            } else {
                                if ('/' == c_c) {
                                    if (0 < level) {
                                        level--;
                                    }
                                } else {
                                    level++;
                                }
                                if (1 > level) {
                                    psw = KEY_END;
                                    continue;
                                } else {
                                    psw = VALUE;
                                    value_s += "<";
                                }
                            }
                        }
                        if ('<' == c_c) {
                            if (NOT == psw) {
                                psw = KEY;
                                continue;
                            } else if (VALUE == psw) {
                                psw = VALUE_CHK;
                                continue;
                            } else if (KEY == psw) {
                                continue;
                            }
                        }
                        // Structure is handled only when nothing is matched or at the matched
                        // depth; deeper characters fall through into the value.
                        if (-1 == now_level || now_level >= level) {
                            // A space ends the tag name, and a registered tag moves on to
                            // attribute parsing at level 1. In VALUE2 a space ends the attribute
                            // value; spaces inside quotes never reach this point.
                            if (' ' == c_c) {
                                if (KEY == psw) {
                                    if (key_b()) {
                                        now_level = level = 1;
                                        psw = KEY2;
                                    } else {
                                        psw = NOT;
                                        now_level = -1;
                                    }
                                } else if (VALUE2 == psw) {
                                    value_b(name2_cnt);
                                    psw = KEY2;
                                }
                            } else if ('=' == c_c) {
                                if (KEY2 == psw) {
                                    key2_v();
                                    psw = VALUE2;
                                    continue;
                                }
                            } else if ('>' == c_c) {
                                if (KEY == psw) {
                                    if (key_b()) {
                                        now_level = level = 1;
                                        psw = KEY_CHK;
                                    }
                                    continue;
                                } else if (VALUE2 == psw) {
                                    value_b(name2_cnt);
                                    psw = VALUE;
                                    continue;
                                } else if (KEY_END == psw) {
                                    psw = NOT;
                                    now_level = -1;
                                    if (key_end_b()) {
                                        if (value_b(name_cnt)) {
                                            xml_json_cnt++;
                                            return 0;
                                        }
                                    } else {
                                        z_p.err_s = "not e <" + key_keep_s + ">!=</" + key_end_keep_s + ">";
                                        return 1;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    if (sw_quote == 0 && ' ' == c_c) {
                        continue;
                    } else {
                        // The character after a backslash never toggles quoting, so a backslash
                        // followed by a quote inside a string keeps sw_quote at 1.
                        if (1 == skip_quote) {
                            skip_quote = 0;
                        } else if ('"' == c_c) {
                            sw_quote = 0 == sw_quote ? 1 : 0;
                        }
                        if ('\\' == c_c) {
                            skip_quote = 1;
                        }

                        if (0 == sw_quote) {
                            // Opening brackets raise level before the depth test, so a '{' that
                            // starts a matched key's value is already deeper and is kept in the
                            // value; for example, "a":{"b":1} yields {"b":1}.
                            if ('{' == c_c || '[' == c_c)
                                level++;

                            if (-1 == now_level || now_level >= level) {
                                if (':' == c_c) {
                                    // ':' ends a key, and now_level records the depth of a
                                    // registered one.
                                    if (KEY == psw) {
                                        psw = VALUE;
                                        if (key_b()) {
                                            now_level = level;
                                        } else {
                                            now_level = -1;
                                        }
                                    }
                                    continue;
                                } else if (',' == c_c || '}' == c_c) {
                                    // A value ends at ',' or '}' at its key's depth. Tracing
                                    // {"id":"5","n":1} with both names registered: ',' stores 5
                                    // for ID, then '}' stores 1 for N and returns 0 because all
                                    // names are filled.
                                    if (VALUE == psw) {
                                        if ('}' == c_c) {
                                            psw = NOT;
                                            level--;
                                        } else {
                                            psw = KEY;
                                        }
                                        if (value_b(name_cnt)) {
                                            xml_json_cnt++;
                                            return 0;
                                        }
                                    }
                                    continue;
                                } else if ('{' == c_c) {
                                    if (NOT == psw) {
                                        psw = KEY;
                                    }
                                    continue;
                                } else if ('[' == c_c) {
                                    // An array under an unregistered key returns the state to NOT,
                                    // so keys inside its objects are still scanned; under a
                                    // registered key the array is kept in the value.
                                    if (VALUE == psw) {
                                        if (-1 == now_level) {
                                            psw = NOT;
                                        }
                                    }
                                }
                            }
                            if ('}' == c_c || ']' == c_c)
                                level--;
                        }
                    }
                }
                if (VALUE == psw || VALUE2 == psw) {
                    value_s += z_p.to_c_s(c_c);
                } else if (KEY == psw) {
                    key_s += z_p.to_c_s(c_c);
                } else if (KEY2 == psw) {
                    key2_s += z_p.to_c_s(c_c);
                } else if (KEY_END == psw) {
                    key_end_s += z_p.to_c_s(c_c);
                }
            }
        }
        // The text has run out: the status is recomputed and 0 is returned, so the caller checks
        // xml_json and may add text with xml_json_continue_v.
        xml_json_v();
        return 0;
    }
    /// <summary>
    /// Compares the unescaped closing name with the opening one, ignoring case; key_end_keep_s
    /// keeps the closing name for the error text.
    /// </summary>
    private bool key_end_b() {
        key_end_s = replace_s(key_end_s);
        key_end_keep_s = key_end_s;
        if (z_p.e2s_b(z_p.upper_s(key_keep_s), z_p.upper_s(key_end_s))) {
            key_end_s = "";
            return true;
        } else {
            key_end_s = "";
            return false;
        }
    }
    /// <summary>
    /// Searches the registered names from last to first, so a duplicate registered later wins;
    /// name_cnt keeps the hit, or -1, for value_b.
    /// </summary>
    private bool key_b() {
        key_s = replace_s(key_s);
        key_keep_s = key_s;
        name_cnt = z_p.count_s_i(s_xml_json_name_a) - 1;
        while (-1 < name_cnt) {
            if (z_p.e2s_b(z_p.upper_s(key_s), z_p.at_s(s_xml_json_name_a, name_cnt))) break;
            name_cnt--;
        }
        key_s = "";
        return (-1 != name_cnt);
    }
    private void key2_v() {
        key2_s = replace_s(z_p.trim_s(key2_s));
        name2_cnt = z_p.count_s_i(s_xml_json_name_a) - 1;
        while (-1 < name2_cnt) {
            if (z_p.e2s_b(z_p.upper_s(key2_s), z_p.at_s(s_xml_json_name_a, name2_cnt))) {
                break;
            }
            name2_cnt--;
        }
        key2_s = "";
    }
    /// <summary>
    /// Stores value_s at the given index, while -1 only clears it. Quoted values lose their quotes
    /// and are unescaped, &lt;...&gt; and {...} children stay raw, and anything else is unescaped.
    /// </summary>
    private bool value_b(int name_cnt_ii) {
        if (-1 < name_cnt_ii) {
            if (z_p.starts_with_b(z_p.trim_s(value_s), "\"")
                && z_p.ends_with_b(z_p.trim_s(value_s), "\"")
            ) {
                value_s = z_p.substring3_s(z_p.trim_s(value_s), 1, z_p.length(z_p.trim_s(value_s)) - 2);
                value_s = replace_s(value_s);
            } else if (z_p.starts_with_b(z_p.trim_s(value_s), "<") && z_p.ends_with_b(z_p.trim_s(value_s), ">")) {
                // XML children mode
            }
            else if (z_p.starts_with_b(z_p.trim_s(value_s), "{") && z_p.ends_with_b(z_p.trim_s(value_s), "}")) {
                // JSON children mode
            } else {
                value_s = replace_s(value_s);
            }
            // A name already filled in this record accumulates its values with commas, so A=1
            // followed by A=2 gives "1,2".
            if (1 == z_p.at_i(i_xml_json_sw_a, name_cnt_ii)) {
                z_p.set_s_v(s_xml_json_data_a, name_cnt_ii, z_p.at_s(s_xml_json_data_a, name_cnt_ii) + "," + value_s);
            } else {
                z_p.set_s_v(s_xml_json_data_a, name_cnt_ii, value_s);
                z_p.set_i_v(i_xml_json_sw_a, name_cnt_ii, 1);
                // When this fill completes the record, all flags are reset so the next record
                // starts fresh; stored values remain until they are overwritten.
                xml_json_v();
                if (1 == xml_json) {
                    for (int i = 0; (i < z_p.count_i_i(i_xml_json_sw_a)); i++) {
                        z_p.set_i_v(i_xml_json_sw_a, i, 0);
                    } // for
                }
            }
        }
        value_s = "";
        return 1 == xml_json;
    }
    private void xml_json_v() {
        int d1 = 0;
        int d2 = 0;
        for (int i = 0; (i < z_p.count_i_i(i_xml_json_sw_a)); i++) {
            if (z_p.at_i(i_xml_json_sw_a, i) == 0) {
                d1 = 1;
            } else {
                d2 = 1;
            }
        } // for
        if (d2 == 0) {
            xml_json = 0;
        } else if (d1 == 0) {
            xml_json = 1;
        } else
            xml_json = 2;
    }
    private string replace_s(string si) {
        // &amp; is decoded last, so "&amp;lt;" becomes "&lt;" rather than "<".
        if (0 == xml_json_begin) {
            return z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(si, "&apos;", "'"), "&quot;", "\""), "&lt;", "<"), "&gt;", ">"), "&amp;", "&");
        } else {
            return z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(si, "\\\"", "\""), "\\/", "/"), "\\\\", "\\");
        }
    }
}

-- IXNELIO WoW Guild Roster: the module's tables and stored procedures, for MariaDB
-- One procedure for each IXNELIO_WGR_* name that SqlDataProvider calls, taking its values in the order the
-- provider passes them and returning the columns the business objects read (GuildRoster, GuildEntry,
-- GuildEntryStat, QuickStatListItem, GuildError, DataLoad). Add* procedures return the new id as an INT.
-- Stat types are those of WGRConstants.WowStatType_Int (1 = Reputation, 3 = ProfessionSkill).

CREATE TABLE IXNELIO_WGR_Rosters (
    roster_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    guild_name VARCHAR(100) NOT NULL,
    guild_server VARCHAR(100) NOT NULL,
    guild_region INT NOT NULL,
    guild_rank0 VARCHAR(50) NULL,
    guild_rank1 VARCHAR(50) NULL,
    guild_rank2 VARCHAR(50) NULL,
    guild_rank3 VARCHAR(50) NULL,
    guild_rank4 VARCHAR(50) NULL,
    guild_rank5 VARCHAR(50) NULL,
    guild_rank6 VARCHAR(50) NULL,
    guild_rank7 VARCHAR(50) NULL,
    guild_rank8 VARCHAR(50) NULL,
    guild_rank9 VARCHAR(50) NULL,
    guild_rank10 VARCHAR(50) NULL,
    guild_alts_to INT NULL,
    guild_graphic VARCHAR(255) NULL,
    last_load_date DATETIME NULL,
    last_load_id INT NULL,
    last_update_date DATETIME NULL,
    last_update_by INT NULL
);

CREATE TABLE IXNELIO_WGR_CharEntry (
    char_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    roster_id INT NULL,
    char_server VARCHAR(100) NULL,
    char_guild VARCHAR(100) NULL,
    char_region INT NULL,
    char_status INT NULL,
    current_flag INT NULL,
    char_name VARCHAR(50) NULL,
    char_race VARCHAR(50) NULL,
    char_gender VARCHAR(20) NULL,
    char_class VARCHAR(50) NULL,
    char_level INT NULL,
    game_last_login DATETIME NULL,
    char_spec_num INT NULL,
    char_spec VARCHAR(50) NULL,
    char_spec1 VARCHAR(50) NULL,
    char_spec1_level INT NULL,
    char_spec2 VARCHAR(50) NULL,
    char_spec2_level INT NULL,
    char_spec3 VARCHAR(50) NULL,
    char_spec3_level INT NULL,
    char_prof1 VARCHAR(50) NULL,
    char_prof1_level INT NULL,
    char_prof2 VARCHAR(50) NULL,
    char_prof2_level INT NULL,
    game_guild_rank INT NULL,
    game_guild_notes VARCHAR(255) NULL,
    game_officer_notes VARCHAR(255) NULL,
    primary_char INT NULL,
    alt_to_main INT NULL,
    last_load_date DATETIME NULL,
    last_load_id INT NULL,
    last_update_date DATETIME NULL,
    last_update_by INT NULL,
    char_spec_active INT NULL,
    char_spec2_primary_tree VARCHAR(50) NULL,
    char_spec2_top_tree INT NULL,
    char_spec2_tree1_level INT NULL,
    char_spec2_tree2_level INT NULL,
    char_spec2_tree3_level INT NULL,
    FOREIGN KEY (roster_id) REFERENCES IXNELIO_WGR_Rosters (roster_id) ON DELETE CASCADE
);

CREATE TABLE IXNELIO_WGR_CharEntryStat (
    charstat_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    char_id INT NOT NULL,
    stat_type INT NULL,
    stat_group VARCHAR(100) NULL,
    stat_entry VARCHAR(100) NULL,
    stat_value_int INT NULL,
    stat_value_dec DOUBLE NULL,
    stat_value_str VARCHAR(255) NULL,
    last_load_date DATETIME NULL,
    last_load_id INT NULL,
    FOREIGN KEY (char_id) REFERENCES IXNELIO_WGR_CharEntry (char_id) ON DELETE CASCADE
);

CREATE TABLE IXNELIO_WGR_Loads (
    load_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    roster_id INT NULL,
    load_type INT NULL,
    load_status INT NULL,
    last_char_id INT NULL,
    load_started_by VARCHAR(100) NULL,
    load_source VARCHAR(100) NULL,
    load_started DATETIME NULL,
    load_ended DATETIME NULL,
    load_count_adds INT NULL,
    load_count_updates INT NULL,
    load_count_skips INT NULL,
    load_count_errors INT NULL
);

CREATE TABLE IXNELIO_WGR_Errors (
    error_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    load_id INT NULL,
    roster_id INT NULL,
    char_id INT NULL,
    charstat_id INT NULL,
    error_datetime DATETIME NULL,
    error_type VARCHAR(255) NULL,
    error_wgr_info TEXT NULL,
    error_message TEXT NULL
);

DELIMITER $$

-- Errors

CREATE PROCEDURE IXNELIO_WGR_GetErrors()
BEGIN
    SELECT * FROM IXNELIO_WGR_Errors ORDER BY error_id DESC;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetError_ByErrorID(IN p_error_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_Errors WHERE error_id = p_error_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_DeleteErrors()
BEGIN
    DELETE FROM IXNELIO_WGR_Errors;
END$$

CREATE PROCEDURE IXNELIO_WGR_DeleteErrors_ByRoster(IN p_roster_id INT)
BEGIN
    DELETE FROM IXNELIO_WGR_Errors WHERE roster_id = p_roster_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_DeleteErrors_ByError(IN p_error_id INT)
BEGIN
    DELETE FROM IXNELIO_WGR_Errors WHERE error_id = p_error_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_AddError(IN p_load_id INT, IN p_roster_id INT, IN p_char_id INT, IN p_charstat_id INT,
    IN p_error_datetime DATETIME, IN p_error_type VARCHAR(255), IN p_error_wgr_info TEXT, IN p_error_message TEXT)
BEGIN
    INSERT INTO IXNELIO_WGR_Errors (load_id, roster_id, char_id, charstat_id, error_datetime, error_type, error_wgr_info, error_message)
    VALUES (p_load_id, p_roster_id, p_char_id, p_charstat_id, p_error_datetime, p_error_type, p_error_wgr_info, p_error_message);
END$$

-- Rosters

-- The four tables GuildRosterController caches: rosters, characters, rank names, profession stats with their character
CREATE PROCEDURE IXNELIO_WGR_GetRosterData()
BEGIN
    SELECT * FROM IXNELIO_WGR_Rosters ORDER BY guild_name, guild_server;
    SELECT * FROM IXNELIO_WGR_CharEntry;
    SELECT r.roster_id, n.guild_rank_value,
        ELT(n.guild_rank_value + 1, r.guild_rank0, r.guild_rank1, r.guild_rank2, r.guild_rank3, r.guild_rank4, r.guild_rank5,
            r.guild_rank6, r.guild_rank7, r.guild_rank8, r.guild_rank9, r.guild_rank10) AS guild_rank_name
    FROM IXNELIO_WGR_Rosters r
    CROSS JOIN (SELECT 0 AS guild_rank_value UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
        UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9 UNION ALL SELECT 10) n
    ORDER BY r.roster_id, n.guild_rank_value;
    SELECT c.*, s.charstat_id, s.stat_type, s.stat_group, s.stat_entry, s.stat_value_int, s.stat_value_dec, s.stat_value_str
    FROM IXNELIO_WGR_CharEntryStat s JOIN IXNELIO_WGR_CharEntry c ON c.char_id = s.char_id
    WHERE s.stat_type = 3;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetRosters()
BEGIN
    SELECT * FROM IXNELIO_WGR_Rosters ORDER BY guild_name, guild_server;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetRoster_ByRosterID(IN p_roster_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_Rosters WHERE roster_id = p_roster_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_AddRoster(IN p_guild_name VARCHAR(100), IN p_guild_server VARCHAR(100), IN p_guild_region INT,
    IN p_guild_rank0 VARCHAR(50), IN p_guild_rank1 VARCHAR(50), IN p_guild_rank2 VARCHAR(50), IN p_guild_rank3 VARCHAR(50),
    IN p_guild_rank4 VARCHAR(50), IN p_guild_rank5 VARCHAR(50), IN p_guild_rank6 VARCHAR(50), IN p_guild_rank7 VARCHAR(50),
    IN p_guild_rank8 VARCHAR(50), IN p_guild_rank9 VARCHAR(50), IN p_guild_rank10 VARCHAR(50), IN p_guild_alts_to INT,
    IN p_guild_graphic VARCHAR(255), IN p_last_load_date DATETIME, IN p_last_load_id INT, IN p_last_update_date DATETIME,
    IN p_last_update_by INT)
BEGIN
    DECLARE v_roster_id INT;
    INSERT INTO IXNELIO_WGR_Rosters (guild_name, guild_server, guild_region, guild_rank0, guild_rank1, guild_rank2, guild_rank3,
        guild_rank4, guild_rank5, guild_rank6, guild_rank7, guild_rank8, guild_rank9, guild_rank10, guild_alts_to,
        guild_graphic, last_load_date, last_load_id, last_update_date, last_update_by)
    VALUES (p_guild_name, p_guild_server, p_guild_region, p_guild_rank0, p_guild_rank1, p_guild_rank2, p_guild_rank3,
        p_guild_rank4, p_guild_rank5, p_guild_rank6, p_guild_rank7, p_guild_rank8, p_guild_rank9, p_guild_rank10, p_guild_alts_to,
        p_guild_graphic, p_last_load_date, p_last_load_id, p_last_update_date, p_last_update_by);
    SET v_roster_id = LAST_INSERT_ID();
    SELECT v_roster_id AS roster_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_UpdateRoster(IN p_roster_id INT, IN p_guild_name VARCHAR(100), IN p_guild_server VARCHAR(100),
    IN p_guild_region INT, IN p_guild_rank0 VARCHAR(50), IN p_guild_rank1 VARCHAR(50), IN p_guild_rank2 VARCHAR(50),
    IN p_guild_rank3 VARCHAR(50), IN p_guild_rank4 VARCHAR(50), IN p_guild_rank5 VARCHAR(50), IN p_guild_rank6 VARCHAR(50),
    IN p_guild_rank7 VARCHAR(50), IN p_guild_rank8 VARCHAR(50), IN p_guild_rank9 VARCHAR(50), IN p_guild_rank10 VARCHAR(50),
    IN p_guild_alts_to INT, IN p_guild_graphic VARCHAR(255), IN p_last_load_date DATETIME, IN p_last_load_id INT,
    IN p_last_update_date DATETIME, IN p_last_update_by INT)
BEGIN
    UPDATE IXNELIO_WGR_Rosters SET guild_name = p_guild_name, guild_server = p_guild_server, guild_region = p_guild_region,
        guild_rank0 = p_guild_rank0, guild_rank1 = p_guild_rank1, guild_rank2 = p_guild_rank2, guild_rank3 = p_guild_rank3,
        guild_rank4 = p_guild_rank4, guild_rank5 = p_guild_rank5, guild_rank6 = p_guild_rank6, guild_rank7 = p_guild_rank7,
        guild_rank8 = p_guild_rank8, guild_rank9 = p_guild_rank9, guild_rank10 = p_guild_rank10, guild_alts_to = p_guild_alts_to,
        guild_graphic = p_guild_graphic, last_load_date = p_last_load_date, last_load_id = p_last_load_id,
        last_update_date = p_last_update_date, last_update_by = p_last_update_by
    WHERE roster_id = p_roster_id;
END$$

-- Deletes the roster; its characters and their stats go with it (foreign keys)
CREATE PROCEDURE IXNELIO_WGR_DeleteRoster(IN p_roster_id INT)
BEGIN
    DELETE FROM IXNELIO_WGR_Rosters WHERE roster_id = p_roster_id;
END$$

-- Character entries

-- Called by ProcessGuildEntries_MarkRosterUnprocessed: marks every character of the roster no longer processed
CREATE PROCEDURE IXNELIO_WGR_DeleteRosterModule_ByRoster(IN p_roster_id INT)
BEGIN
    UPDATE IXNELIO_WGR_CharEntry SET current_flag = 0 WHERE roster_id = p_roster_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_ProcessCharEntries_ClearProcessed_ByTimestamp(IN p_roster_id INT, IN p_load_started DATETIME)
BEGIN
    UPDATE IXNELIO_WGR_CharEntry SET current_flag = 0 WHERE roster_id = p_roster_id AND last_load_date < p_load_started;
END$$

CREATE PROCEDURE IXNELIO_WGR_ProcessCharEntries_ClearProcessed_ByLoad(IN p_roster_id INT, IN p_load_id INT)
BEGIN
    UPDATE IXNELIO_WGR_CharEntry SET current_flag = 0 WHERE roster_id = p_roster_id AND last_load_id < p_load_id;
END$$

-- Marks every character of the roster ReloadRequired (WGR_LoadStatus 2)
CREATE PROCEDURE IXNELIO_WGR_ProcessCharEntries_MarkForReload(IN p_roster_id INT)
BEGIN
    UPDATE IXNELIO_WGR_CharEntry SET char_status = 2 WHERE roster_id = p_roster_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntries_Current()
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntry WHERE current_flag = 1 ORDER BY char_level DESC, char_name;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntries_All()
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntry ORDER BY char_level DESC, char_name;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntries_ByRoster_RangeCurrent(IN p_roster_id INT, IN p_level_max INT, IN p_level_min INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntry
    WHERE roster_id = p_roster_id AND current_flag = 1 AND char_level BETWEEN p_level_min AND p_level_max
    ORDER BY char_level DESC, char_name;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntries_Alts(IN p_main_char_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntry WHERE alt_to_main = p_main_char_id ORDER BY char_level DESC, char_name;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntry_ByEntryID(IN p_char_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntry WHERE char_id = p_char_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntry_ByCharNameAndServer(IN p_char_name VARCHAR(50), IN p_char_server VARCHAR(100))
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntry WHERE char_name = p_char_name AND char_server = p_char_server ORDER BY char_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_AddCharEntry(IN p_roster_id INT, IN p_char_server VARCHAR(100), IN p_char_guild VARCHAR(100),
    IN p_char_region INT, IN p_char_status INT, IN p_current_flag INT, IN p_char_name VARCHAR(50), IN p_char_race VARCHAR(50),
    IN p_char_gender VARCHAR(20), IN p_char_class VARCHAR(50), IN p_char_level INT, IN p_game_last_login DATETIME,
    IN p_char_spec_num INT, IN p_char_spec VARCHAR(50), IN p_char_spec1 VARCHAR(50), IN p_char_spec1_level INT,
    IN p_char_spec2 VARCHAR(50), IN p_char_spec2_level INT, IN p_char_spec3 VARCHAR(50), IN p_char_spec3_level INT,
    IN p_char_prof1 VARCHAR(50), IN p_char_prof1_level INT, IN p_char_prof2 VARCHAR(50), IN p_char_prof2_level INT,
    IN p_game_guild_rank INT, IN p_game_guild_notes VARCHAR(255), IN p_game_officer_notes VARCHAR(255), IN p_primary_char INT,
    IN p_alt_to_main INT, IN p_last_load_date DATETIME, IN p_last_load_id INT, IN p_last_update_date DATETIME,
    IN p_last_update_by INT)
BEGIN
    DECLARE v_char_id INT;
    INSERT INTO IXNELIO_WGR_CharEntry (roster_id, char_server, char_guild, char_region, char_status, current_flag, char_name,
        char_race, char_gender, char_class, char_level, game_last_login, char_spec_num, char_spec, char_spec1, char_spec1_level,
        char_spec2, char_spec2_level, char_spec3, char_spec3_level, char_prof1, char_prof1_level, char_prof2, char_prof2_level,
        game_guild_rank, game_guild_notes, game_officer_notes, primary_char, alt_to_main, last_load_date, last_load_id,
        last_update_date, last_update_by)
    VALUES (p_roster_id, p_char_server, p_char_guild, p_char_region, p_char_status, p_current_flag, p_char_name,
        p_char_race, p_char_gender, p_char_class, p_char_level, p_game_last_login, p_char_spec_num, p_char_spec, p_char_spec1, p_char_spec1_level,
        p_char_spec2, p_char_spec2_level, p_char_spec3, p_char_spec3_level, p_char_prof1, p_char_prof1_level, p_char_prof2, p_char_prof2_level,
        p_game_guild_rank, p_game_guild_notes, p_game_officer_notes, p_primary_char, p_alt_to_main, p_last_load_date, p_last_load_id,
        p_last_update_date, p_last_update_by);
    SET v_char_id = LAST_INSERT_ID();
    SELECT v_char_id AS char_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_UpdateCharEntry(IN p_char_id INT, IN p_roster_id INT, IN p_char_server VARCHAR(100),
    IN p_char_guild VARCHAR(100), IN p_char_region INT, IN p_char_status INT, IN p_current_flag INT, IN p_char_name VARCHAR(50),
    IN p_char_race VARCHAR(50), IN p_char_gender VARCHAR(20), IN p_char_class VARCHAR(50), IN p_char_level INT,
    IN p_game_last_login DATETIME, IN p_char_spec_num INT, IN p_char_spec VARCHAR(50), IN p_char_spec1 VARCHAR(50),
    IN p_char_spec1_level INT, IN p_char_spec2 VARCHAR(50), IN p_char_spec2_level INT, IN p_char_spec3 VARCHAR(50),
    IN p_char_spec3_level INT, IN p_char_prof1 VARCHAR(50), IN p_char_prof1_level INT, IN p_char_prof2 VARCHAR(50),
    IN p_char_prof2_level INT, IN p_game_guild_rank INT, IN p_game_guild_notes VARCHAR(255), IN p_game_officer_notes VARCHAR(255),
    IN p_primary_char INT, IN p_alt_to_main INT, IN p_last_load_date DATETIME, IN p_last_load_id INT,
    IN p_last_update_date DATETIME, IN p_last_update_by INT)
BEGIN
    UPDATE IXNELIO_WGR_CharEntry SET roster_id = p_roster_id, char_server = p_char_server, char_guild = p_char_guild,
        char_region = p_char_region, char_status = p_char_status, current_flag = p_current_flag, char_name = p_char_name,
        char_race = p_char_race, char_gender = p_char_gender, char_class = p_char_class, char_level = p_char_level,
        game_last_login = p_game_last_login, char_spec_num = p_char_spec_num, char_spec = p_char_spec, char_spec1 = p_char_spec1,
        char_spec1_level = p_char_spec1_level, char_spec2 = p_char_spec2, char_spec2_level = p_char_spec2_level,
        char_spec3 = p_char_spec3, char_spec3_level = p_char_spec3_level, char_prof1 = p_char_prof1,
        char_prof1_level = p_char_prof1_level, char_prof2 = p_char_prof2, char_prof2_level = p_char_prof2_level,
        game_guild_rank = p_game_guild_rank, game_guild_notes = p_game_guild_notes, game_officer_notes = p_game_officer_notes,
        primary_char = p_primary_char, alt_to_main = p_alt_to_main, last_load_date = p_last_load_date,
        last_load_id = p_last_load_id, last_update_date = p_last_update_date, last_update_by = p_last_update_by
    WHERE char_id = p_char_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_DeleteCharEntry(IN p_char_id INT)
BEGIN
    DELETE FROM IXNELIO_WGR_CharEntry WHERE char_id = p_char_id;
    UPDATE IXNELIO_WGR_CharEntry SET alt_to_main = -1 WHERE alt_to_main = p_char_id;
END$$

-- Character stats

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStats()
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntryStat ORDER BY char_id, stat_type, stat_group, stat_entry;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStats_ByCharEntry(IN p_char_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntryStat WHERE char_id = p_char_id ORDER BY stat_type, stat_group, stat_entry;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStats_ByCharEntryAndType(IN p_char_id INT, IN p_stat_type INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntryStat WHERE char_id = p_char_id AND stat_type = p_stat_type
    ORDER BY stat_group, stat_entry;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStats_ByCharEntryAndTypeAndGroup(IN p_char_id INT, IN p_stat_type INT,
    IN p_stat_group VARCHAR(100))
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntryStat WHERE char_id = p_char_id AND stat_type = p_stat_type AND stat_group = p_stat_group
    ORDER BY stat_entry;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStat(IN p_charstat_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntryStat WHERE charstat_id = p_charstat_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStat_ByValues(IN p_char_id INT, IN p_stat_type INT, IN p_stat_group VARCHAR(100),
    IN p_stat_entry VARCHAR(100))
BEGIN
    SELECT * FROM IXNELIO_WGR_CharEntryStat
    WHERE char_id = p_char_id AND stat_type = p_stat_type AND stat_group <=> p_stat_group AND stat_entry <=> p_stat_entry;
END$$

-- Updates the character's stat of that type, group and entry if there is one, else adds it; returns its id
CREATE PROCEDURE IXNELIO_WGR_AddUpdateCharEntryStat(IN p_char_id INT, IN p_stat_type INT, IN p_stat_group VARCHAR(100),
    IN p_stat_entry VARCHAR(100), IN p_stat_value_int INT, IN p_stat_value_dec DOUBLE, IN p_stat_value_str VARCHAR(255),
    IN p_last_load_date DATETIME, IN p_last_load_id INT)
BEGIN
    DECLARE v_charstat_id INT;
    SELECT MIN(charstat_id) INTO v_charstat_id FROM IXNELIO_WGR_CharEntryStat
    WHERE char_id = p_char_id AND stat_type = p_stat_type AND stat_group <=> p_stat_group AND stat_entry <=> p_stat_entry;
    IF v_charstat_id IS NULL THEN
        INSERT INTO IXNELIO_WGR_CharEntryStat (char_id, stat_type, stat_group, stat_entry, stat_value_int, stat_value_dec,
            stat_value_str, last_load_date, last_load_id)
        VALUES (p_char_id, p_stat_type, p_stat_group, p_stat_entry, p_stat_value_int, p_stat_value_dec,
            p_stat_value_str, p_last_load_date, p_last_load_id);
        SET v_charstat_id = LAST_INSERT_ID();
    ELSE
        UPDATE IXNELIO_WGR_CharEntryStat SET stat_value_int = p_stat_value_int, stat_value_dec = p_stat_value_dec,
            stat_value_str = p_stat_value_str, last_load_date = p_last_load_date, last_load_id = p_last_load_id
        WHERE charstat_id = v_charstat_id;
    END IF;
    SELECT v_charstat_id AS charstat_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_DeleteCharEntryStat(IN p_charstat_id INT)
BEGIN
    DELETE FROM IXNELIO_WGR_CharEntryStat WHERE charstat_id = p_charstat_id;
END$$

-- Quick stat lists: current characters, with their stat

-- Current characters of a guild rank (no stat)
CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStats_ByGuildRank(IN p_guild_rank INT, IN p_mains_only INT)
BEGIN
    SELECT c.*, NULL AS charstat_id, NULL AS stat_type, NULL AS stat_group, NULL AS stat_entry,
        NULL AS stat_value_int, NULL AS stat_value_dec, NULL AS stat_value_str
    FROM IXNELIO_WGR_CharEntry c
    WHERE c.game_guild_rank = p_guild_rank AND c.current_flag = 1 AND (p_mains_only = 0 OR c.primary_char = 1)
    ORDER BY c.char_level DESC, c.char_name;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStats_ByStatEntryAndType(IN p_stat_entry VARCHAR(100), IN p_stat_type INT,
    IN p_mains_only INT)
BEGIN
    SELECT c.*, s.charstat_id, s.stat_type, s.stat_group, s.stat_entry, s.stat_value_int, s.stat_value_dec, s.stat_value_str
    FROM IXNELIO_WGR_CharEntryStat s JOIN IXNELIO_WGR_CharEntry c ON c.char_id = s.char_id
    WHERE s.stat_entry = p_stat_entry AND s.stat_type = p_stat_type AND c.current_flag = 1
        AND (p_mains_only = 0 OR c.primary_char = 1)
    ORDER BY s.stat_value_int DESC, c.char_name;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetCharEntryStats_ByStat(IN p_stat_entry VARCHAR(100), IN p_stat_group VARCHAR(100),
    IN p_stat_type INT, IN p_mains_only INT)
BEGIN
    SELECT c.*, s.charstat_id, s.stat_type, s.stat_group, s.stat_entry, s.stat_value_int, s.stat_value_dec, s.stat_value_str
    FROM IXNELIO_WGR_CharEntryStat s JOIN IXNELIO_WGR_CharEntry c ON c.char_id = s.char_id
    WHERE s.stat_entry = p_stat_entry AND s.stat_group = p_stat_group AND s.stat_type = p_stat_type AND c.current_flag = 1
        AND (p_mains_only = 0 OR c.primary_char = 1)
    ORDER BY s.stat_value_int DESC, c.char_name;
END$$

-- Data loads

CREATE PROCEDURE IXNELIO_WGR_GetDataLoads()
BEGIN
    SELECT * FROM IXNELIO_WGR_Loads ORDER BY load_id DESC;
END$$

CREATE PROCEDURE IXNELIO_WGR_GetDataLoad(IN p_load_id INT)
BEGIN
    SELECT * FROM IXNELIO_WGR_Loads WHERE load_id = p_load_id;
END$$

-- The latest character load (load type 2) still in progress (load status 3)
CREATE PROCEDURE IXNELIO_WGR_GetDataLoads_CurrentCharLoad()
BEGIN
    SELECT * FROM IXNELIO_WGR_Loads WHERE load_type = 2 AND load_status = 3 ORDER BY load_id DESC LIMIT 1;
END$$

CREATE PROCEDURE IXNELIO_WGR_AddDataLoad(IN p_roster_id INT, IN p_load_type INT, IN p_load_status INT, IN p_last_char_id INT,
    IN p_load_started_by VARCHAR(100), IN p_load_source VARCHAR(100), IN p_load_started DATETIME, IN p_load_ended DATETIME,
    IN p_load_count_adds INT, IN p_load_count_updates INT, IN p_load_count_skips INT, IN p_load_count_errors INT)
BEGIN
    DECLARE v_load_id INT;
    INSERT INTO IXNELIO_WGR_Loads (roster_id, load_type, load_status, last_char_id, load_started_by, load_source,
        load_started, load_ended, load_count_adds, load_count_updates, load_count_skips, load_count_errors)
    VALUES (p_roster_id, p_load_type, p_load_status, p_last_char_id, p_load_started_by, p_load_source,
        p_load_started, p_load_ended, p_load_count_adds, p_load_count_updates, p_load_count_skips, p_load_count_errors);
    SET v_load_id = LAST_INSERT_ID();
    SELECT v_load_id AS load_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_UpdateDataLoad(IN p_load_id INT, IN p_roster_id INT, IN p_load_type INT, IN p_load_status INT,
    IN p_last_char_id INT, IN p_load_started_by VARCHAR(100), IN p_load_source VARCHAR(100), IN p_load_started DATETIME,
    IN p_load_ended DATETIME, IN p_load_count_adds INT, IN p_load_count_updates INT, IN p_load_count_skips INT,
    IN p_load_count_errors INT)
BEGIN
    UPDATE IXNELIO_WGR_Loads SET roster_id = p_roster_id, load_type = p_load_type, load_status = p_load_status,
        last_char_id = p_last_char_id, load_started_by = p_load_started_by, load_source = p_load_source,
        load_started = p_load_started, load_ended = p_load_ended, load_count_adds = p_load_count_adds,
        load_count_updates = p_load_count_updates, load_count_skips = p_load_count_skips, load_count_errors = p_load_count_errors
    WHERE load_id = p_load_id;
END$$

CREATE PROCEDURE IXNELIO_WGR_DeleteDataLoads()
BEGIN
    DELETE FROM IXNELIO_WGR_Loads;
END$$

CREATE PROCEDURE IXNELIO_WGR_DeleteDataLoad(IN p_load_id INT)
BEGIN
    DELETE FROM IXNELIO_WGR_Loads WHERE load_id = p_load_id;
END$$

-- Drop-down lists

CREATE PROCEDURE IXNELIO_WGR_DropDownVals_CharClasses()
BEGIN
    SELECT DISTINCT char_class FROM IXNELIO_WGR_CharEntry WHERE char_class IS NOT NULL ORDER BY char_class;
END$$

CREATE PROCEDURE IXNELIO_WGR_DropDownVals_CharProfessions()
BEGIN
    SELECT DISTINCT stat_entry FROM IXNELIO_WGR_CharEntryStat WHERE stat_type = 3 AND stat_entry IS NOT NULL ORDER BY stat_entry;
END$$

CREATE PROCEDURE IXNELIO_WGR_DropDownVals_CharReputations()
BEGIN
    SELECT DISTINCT stat_entry FROM IXNELIO_WGR_CharEntryStat WHERE stat_type = 1 AND stat_entry IS NOT NULL ORDER BY stat_entry;
END$$

CREATE PROCEDURE IXNELIO_WGR_DropDownVals_CharRepGroups(IN p_char_id INT)
BEGIN
    SELECT DISTINCT stat_group FROM IXNELIO_WGR_CharEntryStat
    WHERE char_id = p_char_id AND stat_type = 1 AND stat_group IS NOT NULL ORDER BY stat_group;
END$$

DELIMITER ;

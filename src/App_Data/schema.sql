-- The company database's tables that the pages read and write. Safe to apply again.
CREATE TABLE IF NOT EXISTS MenuMaster (
    ModuleName varchar(100) PRIMARY KEY,
    MenuName varchar(100) NOT NULL
);
INSERT INTO MenuMaster (ModuleName, MenuName) VALUES ('FMS MANAGEMENT', 'FMS Management') ON CONFLICT DO NOTHING;
